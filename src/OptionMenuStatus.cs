/*
 * Two-state enum marking the option menu as Active or Disabled.
 */
using UnityEngine;

public enum OptionMenuStatus
{
	Active,
	Disabled,
}
