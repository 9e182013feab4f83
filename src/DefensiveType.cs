/*
 * Enumerates the defensive categories Air and Ground, with Both as a third value.
 */
using UnityEngine;

public enum DefensiveType
{
	Air,
	Ground,
	Both,
}
