/*
 * Declares building categories, building phases, and a coarser battle building type list that
 * includes None.
 */
using UnityEngine;


public enum BuildingtypeList
{
	Offensive,
	Defensive,
	EnergyCap,
	EnergyIncrease,
	ResourceCap,
	ResourceIncrese,
	Spawnable,
	Special,
}

public enum BuildingPhase
{
	Idling,
	Attacking,
	Defending,
	Destroyed,
	PrepareToLaunch,
}

public enum Battle_BuildingTypeList
{
	Offensive,
	Defensive,
	Generator,
	Storage,
	None,
}
