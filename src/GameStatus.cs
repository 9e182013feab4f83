/*
 * Lists the game states Init, Pause and InProgress as an enum.
 */
using UnityEngine;

public enum GameStatus
{
	Init,
	Pause,
	InProgress,
}
