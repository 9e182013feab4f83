/*
 * Every test reaches InProgress through the InProgress helper. It then advances Host time or taps
 * HUD buttons and reads HUD texts, camera flags, game status, PlayerPrefs and the loaded level
 * name. Ending a battle pauses it and shows the reward. Leave then taps the leave button, which
 * spawns a fade and loads the next level once the fade is over. Rewards and unlocks are read back
 * from playerRP_0 and unlockedLvl_0.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The battle once the command centre stands: income, objectives, cameras, the end of a
/// battle and the options menu (issue 6, jobs 3-7).</summary>
public class BattleTests
{
	/// <summary>A started battle with one command centre placed, status InProgress. The AI is
	/// switched off: its strikes are not what these tests look at.</summary>
	static _battleCtrl_mk2 InProgress(float timeLimit = 0, int materialGoal = 0, int level = 0, int material = 500)
	{
		// Two taps on one tile with commandCentres 1 place the only allowed centre, which starts
		// the battle; one Frame lets the status change land.
		_battleCtrl_mk2 ctrl = BattleFixture.Start(timeLimit: timeLimit, materialGoal: materialGoal, commandCentres: 1, level: level, material: material);
		ctrl.GetComponent<_ai_behavior>().enabled = false;
		BattleFixture.Tap(new Vector3(0, 0, 100));
		BattleFixture.Tap(new Vector3(0, 0, 100));
		Host.Frame();
		Assert.Equal(GameStatus.InProgress, ctrl.getGameStatus());
		return ctrl;
	}

	static GUIText Text(string name) { return BattleFixture.Text(name); }
	static bool Shown(string name) { return GameObject.Find(name).GetComponent<GUIElement>().enabled; }

	/// <summary>Runs frames until the text changes; returns the new text.</summary>
	static string Next(GUIText t)
	{
		string was = t.text;
		// Gives up after 100 frames and returns the unchanged text, so a stuck counter fails the
		// caller's assert instead of looping forever.
		for (int i = 0; i < 100 && t.text == was; i++) Host.Frame();
		return t.text;
	}

	/// <summary>Destroys the side's command centres as a weapon would, then lets the battle see it.</summary>
	static void DestroyCommandCentres(string tag)
	{
		foreach (GameObject b in GameObject.FindGameObjectsWithTag(tag).Where(b => b.GetComponent<bld_Special>()))
			b.GetComponent<bld_Special>().ApplyDamage(1000);
		Host.Frames(2);
	}

	static void Leave()
	{
		Scene.Tap(GameObject.Find("btn_leavemission").guiTexture);
		// The fade exists right after the tap; the 4.5 s run covers the fade and the level load
		// that follows it.
		Assert.NotNull(GameObject.Find("gui_fadeToBlack(Clone)"));
		Host.Run(4.5f);
	}

	[Fact]
	public void IncomeAddsTwentyEveryThreeSecondsUpToTheCap()
	{
		// Starting at 990 material, nothing is added before 3 s. At 3.1 s material is capped at
		// 1000 (990+20) and energy goes from 300 to 320. Another 3.1 s leaves material at 1000 and
		// brings energy to 340.
		InProgress(material: 990);
		Host.Run(2.9f);
		Assert.Equal("990/1000", Text("txt_MaterialAmount").text);
		Host.Run(0.2f);
		Assert.Equal("1000/1000", Text("txt_MaterialAmount").text);
		Assert.Equal("320/1000", Text("txt_EnergyAmount").text);
		Host.Run(3.1f);
		Assert.Equal("1000/1000", Text("txt_MaterialAmount").text);
		Assert.Equal("340/1000", Text("txt_EnergyAmount").text);
		Assert.Equal(Screen.width * 0.15f, BattleFixture.Texture("gui_materialBar").pixelInset.width, 3);
		Assert.Equal(0.34f, BattleFixture.Texture("gui_EnergyBar").pixelInset.width / (Screen.width * 0.15f), 3);
	}

	[Fact]
	public void ObjectivesShowTimeAndMaterialCountDownByTheMinuteAndToggle()
	{
		// A two-minute limit shows as 02:00, and the material row reads current over goal.
		InProgress(timeLimit: 2, materialGoal: 2000);
		GUIText time = Text("objectives_text_01");
		Assert.Equal("Time Left\n02:00", time.text);
		Assert.Equal("Material\n500/2000", Text("objectives_text_02").text);

		string[] rows = { "objectives_text_01", "objective_back_01", "objectives_text_02", "objective_back_02" };
		// One tap hides all four objective rows; a second tap shows them again.
		BattleFixture.Tap("btn_ObjectiveToggle");
		Assert.DoesNotContain(rows, Shown);
		BattleFixture.Tap("btn_ObjectiveToggle");
		Assert.All(rows, r => Assert.True(Shown(r)));

		// Steps the clock to 01:01 (at most 60 changes), then checks the next two ticks read 01:00
		// and 00:59. By then about 61 s have passed: 20 income ticks of 20 take material from 500
		// to 900.
		for (int i = 0; i < 60 && time.text != "Time Left\n01:01"; i++) Next(time);
		Assert.Equal("Time Left\n01:00", Next(time));
		Assert.Equal("Time Left\n00:59", Next(time));
		Assert.Equal(GameStatus.InProgress, BattleFixture.Ctrl.getGameStatus());
		Assert.Equal("Material\n900/2000", Text("objectives_text_02").text);
	}

	[Fact]
	public void CameraToggleSwitchesIslandsThePadMovesTheCameraAndAMissileIsFollowed()
	{
		InProgress();
		Camera main = BattleFixture.Cam("Main Camera"), ai = BattleFixture.Cam("AI_Camera");
		Assert.True(main.enabled);
		// Each island button leaves exactly one of the two cameras enabled.
		BattleFixture.Tap("btn_toggleAIIsland");
		Assert.True(ai.enabled);
		Assert.False(main.enabled);
		BattleFixture.Tap("btn_toggleFriendlyIsland");
		Assert.True(main.enabled);
		Assert.False(ai.enabled);

		Vector3 from = main.transform.position;
		Vector2 up = BattleFixture.Texture("btn_hitTest_Up").GetScreenRect().center;
		// Holds a stationary touch on the up pad for 50 frames. The main camera moves 480 to 500
		// units along x and not at all along z.
		for (int i = 0; i < 50; i++)
		{
			Host.Touches = new[] { new Touch { position = up, phase = TouchPhase.Stationary } };
			Host.Frame();
		}
		Host.Frames(5);
		Assert.InRange(main.transform.position.x - from.x, 480, 500);
		Assert.Equal(from.z, main.transform.position.z);

		Camera missileCam = BattleFixture.Cam("Camera_missile");
		GameObject missile = new GameObject("missile");
		// A player curve missile toward (2000,0,500) turns on the missile camera and tracking
		// frame within 2.2 s. The missile is gone 3 s later but the camera stays on, and about 2 s
		// after that both the camera and the frame turn off.
		missile.AddComponent<_wep_oneshot_curve>().InitWeapon(BattleFixture.Weapon, new Vector3(2000, 0, 500), Side.Player);
		Host.Run(2.2f);
		Assert.True(missileCam.enabled);
		Assert.True(BattleFixture.Texture("missile_tracking_frame").enabled);
		Host.Run(3);
		Assert.Null(GameObject.Find("missile"));
		Assert.True(missileCam.enabled);
		Host.Run(2.1f);
		Assert.False(missileCam.enabled);
		Assert.False(BattleFixture.Texture("missile_tracking_frame").enabled);

		BattleFixture.Ctrl.TurnOnMissileTrackinCam(); // no target yet, then one comes before two seconds
		Host.Run(1);
		BattleFixture.Ctrl.SetMissileTrackingTarget(new GameObject("next"));
		Host.Run(1.5f);
		Assert.True(missileCam.enabled);
	}

	[Fact]
	public void WinShowsTheRewardAddsItOnceAndLeavingOpensTheNextMission()
	{
		InProgress();
		// Names mission 1 so the mission name read after leaving shows which mission was selected.
		Scene.Asset<MissionData>("Units/Mission/Mission_1").str_missionName = "Mission 1";
		DestroyCommandCentres("AIBuilding");
		// A win pauses the battle, shows 150 RP and the complete text, and hides the HUD. Within
		// ten frames the reward is added once, taking playerRP_0 from 200 to 350.
		Assert.Equal(GameStatus.Pause, BattleFixture.Ctrl.getGameStatus());
		Assert.Equal("150 RP", Text("txt_reward").text);
		Assert.True(Shown("txt_Complete"));
		Assert.False(Shown("txt_fail"));
		Assert.False(Shown("txt_MaterialAmount"));
		Host.Frames(10);
		Assert.Equal(350, PlayerPrefs.GetInt("playerRP_0"));

		Object.DontDestroyOnLoad(BattleFixture.Ctrl.gameObject); // steps go on as until a load takes effect
		Leave();
		// Leaving a won level 0 unlocks level 1, selects mission 1 and loads the corridor.
		Assert.Equal(1, PlayerPrefs.GetInt("unlockedLvl_0"));
		Assert.Equal("Mission 1", BattleFixture.Data.getMissionName());
		Assert.Equal("corridor", Application.loadedLevelName);
	}

	[Fact]
	public void WinningTheLastLevelLeavesForTheEndScene()
	{
		// At level 4 a win leaves unlockedLvl_0 at 4 and loads the end scene instead of the
		// corridor.
		InProgress(level: 4);
		DestroyCommandCentres("AIBuilding");
		Leave();
		Assert.Equal(4, PlayerPrefs.GetInt("unlockedLvl_0"));
		Assert.Equal("endScene", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void LosingTheCommandCentresOrRunningOutOfTimeShowsNoRewardAndLeavesForTheCorridor(bool timeUp)
	{
		// With a one-minute limit the battle is still InProgress at 58 s and has ended by 64 s,
		// with the clock at 00:00.
		InProgress(timeLimit: timeUp ? 1 : 0);
		if (timeUp)
		{
			Host.Run(58);
			Assert.Equal(GameStatus.InProgress, BattleFixture.Ctrl.getGameStatus());
			Host.Run(6);
			Assert.Equal("Time Left\n00:00", Text("objectives_text_01").text);
		}
		else
		{
			Host.Run(1.2f); // the yard turns into the command centre
			DestroyCommandCentres("FriendlyBuilding");
		}
		// Either loss pauses with 0 RP and the fail text and leaves playerRP_0 at 200. Leaving
		// afterwards unlocks nothing.
		Assert.Equal(GameStatus.Pause, BattleFixture.Ctrl.getGameStatus());
		Assert.Equal("0 RP", Text("txt_reward").text);
		Assert.False(Shown("txt_Complete"));
		Assert.True(Shown("txt_fail"));
		Assert.Equal(200, PlayerPrefs.GetInt("playerRP_0"));

		Leave();
		Assert.Equal(0, PlayerPrefs.GetInt("unlockedLvl_0"));
		Assert.Equal("corridor", Application.loadedLevelName);
	}

	[Fact]
	public void OptionsMenuPausesTheBattleClosingResumesItAndSurrenderLeavesForTheCorridor()
	{
		_battleCtrl_mk2 ctrl = InProgress();
		GUITexture toggle = BattleFixture.Texture("btn_optionToggle");
		// The toggle pauses the battle, so 3.2 s pass with no income: material stays at 500.
		Scene.Tap(toggle);
		Assert.Equal(GameStatus.Pause, ctrl.getGameStatus());
		Assert.True(Shown("btn_surrender"));
		Assert.False(Shown("gui_materialBar"));
		Host.Run(3.2f);
		Assert.Equal("500/1000", Text("txt_MaterialAmount").text);

		Scene.Tap(toggle);
		Assert.Equal(GameStatus.InProgress, ctrl.getGameStatus());
		Assert.False(Shown("btn_surrender"));
		Assert.True(Shown("gui_materialBar"));
		battleGUICollections gui = ctrl.getCurrentCollection();
		// Hiding twice and then showing once still shows the bar.
		gui.HideAllGUI();
		gui.HideAllGUI();
		gui.ShowAllGUI();
		Assert.True(Shown("gui_materialBar"));

		Scene.Tap(toggle);
		// Surrender opens a confirm box, and confirming loads the corridor.
		BattleFixture.Tap("btn_surrender");
		Assert.True(Shown("optionMsgboxframe"));
		BattleFixture.Tap("btn_optionConfirm");
		Assert.Equal("corridor", Application.loadedLevelName);
	}

	[Fact]
	public void ATapWhereTheClosedMenusCancelButtonLiesChangesNothing()
	{
		// Opening and closing the options menu, then toggling objectives off, sets up the screen.
		// A tap where the closed menu's cancel button sits neither pauses the battle nor shows
		// anything.
		_battleCtrl_mk2 ctrl = InProgress(timeLimit: 1);
		BattleFixture.Tap("btn_optionToggle");
		BattleFixture.Tap("btn_optionToggle");
		BattleFixture.Tap("btn_ObjectiveToggle");
		Assert.False(Shown("objectives_text_01"));

		BattleFixture.Tap("btn_option_cancel");
		Assert.Equal(GameStatus.InProgress, ctrl.getGameStatus());
		Assert.False(Shown("objectives_text_01"));
		Assert.False(Shown("btn_option_cancel"));
	}

	[Fact]
	public void TheConfirmBoxIgnoresTheHiddenCancelAndClosesWithTheMenu()
	{
		_battleCtrl_mk2 ctrl = InProgress();
		BattleFixture.Tap("btn_optionToggle");
		BattleFixture.Tap("btn_surrender");
		// While the confirm box is open, the cancel button is ignored and the battle stays paused.
		// The option toggle closes the menu and resumes; the later tap on btn_optionConfirm then
		// loads defaultBattle, not the corridor.
		BattleFixture.Tap("btn_option_cancel");
		Assert.Equal(GameStatus.Pause, ctrl.getGameStatus());
		Assert.True(Shown("optionMsgboxframe"));

		BattleFixture.Tap("btn_optionToggle");
		Assert.Equal(GameStatus.InProgress, ctrl.getGameStatus());
		BattleFixture.Tap("btn_optionConfirm");
		Assert.Equal("defaultBattle", Application.loadedLevelName);
	}
}
