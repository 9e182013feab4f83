using System;
using UnityEngine;

// The host's part of starting the game: the first scene, "defaultScn", holds "mainCtrl" with the
// game's dataManager and an object tagged MusicSource. The scene itself is not written; this makes
// those two objects, runs a few frames and prints what dataManager reads of the saves and settings.
public static class Program
{
	public static void Main()
	{
		Host.Reset();
		new GameObject("MusicSource", typeof(AudioSource)).tag = "MusicSource";
		dataManager data = new GameObject("mainCtrl").AddComponent<dataManager>();
		Host.Frames(3);

		for (int i = 0; i < 3; i++)
		{
			if (data.isProfileNew(i))
				Console.WriteLine("Slot " + (i + 1) + ": new");
			else
				Console.WriteLine("Slot " + (i + 1) + ": " + data.getPlayerName(i) + "  Lvl " + data.getPlayerUnlockedLvl(i) + "  RP " + data.getPlayerRP(i));
		}
		Console.WriteLine("Music: " + (data.checkMusicSetting() ? "on" : "off"));
		Console.WriteLine("SoundFX: " + (data.checkFXSoundSetting() ? "on" : "off"));
	}
}
