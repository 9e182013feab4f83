using UnityEngine;

// Types of offensive attack the player takes.
public enum OffensvieType{
	Missile,
	Mech,
	none,
}

// Types of building the AI is going to build.
public enum AIBuildingDecision{
	BuildBuilding,
	BuildMech,
}
