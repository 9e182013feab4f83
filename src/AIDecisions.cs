using UnityEngine;


// AI considerations during the game.
public enum AIDecisions{
	Nothing,
	Build,
	Offensive,
}
