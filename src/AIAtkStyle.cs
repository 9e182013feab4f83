/*
 * Declares the two AI attack styles, Missile and Mech, as an enum.
 */
using UnityEngine;

public enum AIAtkStyle
{
	Missile,
	Mech,
}
