/*
 * Declares battle screen states: camera view, bottom button mode and build menu mode.
 */
using UnityEngine;

public enum Battle_CameraToggle
{
	Friendly,
	AI,
}

public enum Battle_Bottom_ButtonStatus
{
	BuildBuilding,
	BuildMech,
	Attack,
	Launch,
	None,
}

public enum Battle_BldMenu_Status
{
	Building,
	Mech,
	None,
}
