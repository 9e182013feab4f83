using UnityEngine;

// Can be used to specify all the difference missions.
public enum MissionDifficulty
{
	Easy,
	Medium,
	Hard,
}
