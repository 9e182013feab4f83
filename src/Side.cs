using UnityEngine;

// This is the reference to identify the difference between AI and player control
public enum Side
{
	Player,
	AI,
}
