/*
 * Declares two-state enums for scene pause or progress and menu open or close.
 */
using UnityEngine;

public enum SceneStatus
{
	Pause,
	InProgress,
}
public enum MenuToggle
{
	Open,
	Close,
}
