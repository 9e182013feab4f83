/*
 * Declares mech types, mech activity states, and a two-state lock flag.
 */
using UnityEngine;

public enum MechTypeList
{
	Scout,
	Assult,
	Siege,
}

public enum MechStatus
{
	Idling,
	InTransit,
	Defending,
	Attacking,
	PrepareToLaunch,
	SeekingTarget,
}

public enum MechLockStatus
{
	Lock,
	Unlock,
}
