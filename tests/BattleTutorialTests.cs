using System;
using UnityEngine;
using Xunit;

public class BattleTutorialTests
{
	static string Msg { get { return BattleFixture.Text("tut_text").text; } }
	static GUITexture NextButton { get { return BattleFixture.Texture("btn_next"); } }

	/// <summary>The battle tutorial on mission 1, with a mission 0 to be asked for on leaving.</summary>
	static _battleCtrl_mk2 Start()
	{
		_battleCtrl_mk2 ctrl = BattleFixture.Start(tutorial: true, commandCentres: 1, level: 1);
		Scene.Asset<MissionData>("Units/Mission/Mission_0");
		return ctrl;
	}

	static void Next(int times)
	{
		for (int i = 0; i < times; i++) Scene.Tap(NextButton, TouchPhase.Began);
	}


	/// <summary>Leaving: mission 0 asked for, a fade of about four seconds, then the tutorial off and the corridor.</summary>
	static void AssertLeavesForTheCorridor()
	{
		Assert.StartsWith("Leaving tutorial mode", Msg);
		Assert.Equal(0, BattleFixture.Data.getMissionID());
		Assert.NotNull(GameObject.Find("gui_fadeToBlack(Clone)"));
		Assert.True(BattleFixture.Data.NeedTutorial);
		Host.Run(4.5f);
		Assert.False(BattleFixture.Data.NeedTutorial);
		Assert.Equal("corridor", Application.loadedLevelName);
	}

	[Fact]
	public void NextWalksTheStepsWaitsForThePlayerAndTheLastStepLeavesForTheCorridor()
	{
		_battleCtrl_mk2 ctrl = Start();
		Assert.StartsWith("This is battle ground", Msg);
		Assert.Equal(GameStatus.Pause, ctrl.getGameStatus());

		// Taps of Next before each waiting step, the text the step shows, and what the player does there.
		var waits = new (int next, string msg, Action act)[]
		{
			(4, "Now ,you can place", () => { BattleFixture.Tap(new Vector3(0, 0, 100)); BattleFixture.Tap(new Vector3(0, 0, 100)); }),
			(9, "This is a action toggle", () => BattleFixture.Tap("btn_bldMenuExtend")),
			(6, "Next,let's learn", () => BattleFixture.Tap("btn_buildBuilding")),
			(7, "Now it is time to learn", () => BattleFixture.Tap("btn_buildMech")),
			(5, "Now,please close", () => BattleFixture.Tap("btn_building_cancel")),
			(3, "These should be all", () => BattleFixture.Tap("btn_attack")),
			(4, "Now please tap on Launch", () => BattleFixture.Tap("btn_launchMech")),
		};
		foreach (var w in waits)
		{
			Next(w.next);
			Host.Frames(3);
			Assert.StartsWith(w.msg, Msg);
			Assert.False(NextButton.enabled);
			Next(1); // where the hidden Next sits
			Assert.StartsWith(w.msg, Msg);
			w.act();
			Host.Frame();
			Assert.True(NextButton.enabled);
			Assert.Equal(GameStatus.Pause, ctrl.getGameStatus());
			Assert.DoesNotContain(w.msg, Msg);
		}
		Next(6);
		Assert.StartsWith("This should be everything", Msg);
		Next(1);
		AssertLeavesForTheCorridor();
	}

	[Fact]
	public void SkipLeavesForTheCorridorEvenAtAStepThatWaitsForThePlayer()
	{
		Start();
		Next(4);
		Assert.StartsWith("Now ,you can place", Msg);
		Scene.Tap(BattleFixture.Texture("btn_skip"), TouchPhase.Began);
		AssertLeavesForTheCorridor();
	}
}
