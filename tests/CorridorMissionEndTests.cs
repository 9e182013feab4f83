/*
 * Builds the corridor, mission-control and end screens from bare objects. GuiPrefabs, MainCamera
 * and the screen builders create the named children first, then add the controller and run one
 * Frame. Tests then tap GUI textures, or screen points over triggers, and advance time. They check
 * animations, tutorial text, the fade object and the loaded level name. Scene.Start returns the
 * data manager, whose NeedTutorial flag puts a screen into tutorial mode; TutorialGroup registers
 * the tutorial GUI as a resource for that mode.
 */
using System;
using UnityEngine;
using Xunit;

public class CorridorMissionEndTests
{
	static void GuiPrefabs(params string[] paths)
	{
		foreach (string path in paths)
			Scene.Prefab(path, typeof(GUITexture)).guiTexture.pixelInset = new Rect(0, 0, 100, 50);
	}

	static void TutorialGroup()
	{
		GameObject group = Scene.Make("Tut_guiGroup");
		Scene.Textures(group.transform, "Assistant_pic", "btn_skip", "btn_next", "tut_messageframe");
		Scene.Texts(group.transform, "tut_text");
		// Registered as a resource under GUIAssets/Tut_guiGroup; the screens in tutorial mode show
		// its texts and buttons.
		Host.AddResource("GUIAssets/Tut_guiGroup", group);
	}

	static void MainCamera()
	{
		Camera cam = Scene.Make("Main Camera", null, typeof(Camera)).camera;
		cam.tag = "MainCamera";
		// Orthographic, so At can map a trigger's world x and y straight to a screen point.
		cam.orthographic = true;
	}

	static void Mission(int id, string description)
	{
		Scene.Asset<MissionData>("Units/Mission/Mission_" + id).MissionDescription = description;
	}

	static GameObject Corridor()
	{
		GuiPrefabs("GUIAssets/corridor/gui_corridor_frame", "GUIAssets/corridor/gui_btn_missionControl", "GUIAssets/corridor/gui_btn_mechbay");
		MainCamera();
		GameObject root = Scene.Make("corridor", null, typeof(Animation), typeof(AudioSource));
		// Two-second clips named after the scenes the door buttons lead to.
		foreach (string clip in new[] { "missionCtrl", "mechbay" }) root.animation.AddClip(new AnimationClip { length = 2f }, clip);
		Scene.Make("cameraSstartPosition", root.transform).transform.position = new Vector3(0, 1, -5);
		Scene.Make("doorsoundSource", root.transform, typeof(AudioSource));
		root.AddComponent<_corridorPage>();
		Host.Frame();
		return root;
	}

	static GameObject MissionControl()
	{
		MainCamera();
		GameObject root = Scene.Make("missionControl");
		string[] triggers = { "trigger_factory", "trigger_missionbrief", "trigger_gomission" };
		// Places the triggers at x -5, 0 and 5, z 10, each with a BoxCollider.
		for (int i = 0; i < 3; i++) Scene.Make(triggers[i], root.transform, typeof(BoxCollider)).transform.position = new Vector3(i * 5 - 5, 0, 10);
		Scene.Textures(root.transform, "frame", "btn_close");
		Scene.Texts(root.transform, "briefingtext");
		root.AddComponent<_missionCtrl>();
		Host.Frame();
		return root;
	}

	/// <summary>Screen point over a trigger, seen by the orthographic main camera (size 5, aspect 1.5).</summary>
	static Vector2 At(string trigger)
	{
		Vector3 p = GameObject.Find(trigger).transform.position;
		// The half-extents 7.5 and 5 come from size 5 and aspect 1.5, on a 960x640 screen. For
		// example, x = -5 maps to (-5/7.5+1)*480 = 160.
		return new Vector2((p.x / 7.5f + 1) * 480, (p.y / 5f + 1) * 320);
	}

	static GUITexture Gui(string name) { return GameObject.Find(name).guiTexture; }

	[Theory]
	[InlineData("gui_btn_missionControl(Clone)", "missionCtrl")]
	[InlineData("gui_btn_mechbay(Clone)", "mechbay")]
	public void CorridorButtonOpensItsDoorThenFadesToItsScene(string button, string scene)
	{
		Scene.Start();
		GameObject root = Corridor();
		Assert.Equal(384f, Gui("gui_corridor_frame(Clone)").pixelInset.width);

		// A Moved touch leaves the button in place. Only Began starts the door animation and
		// removes the button.
		Scene.Tap(Gui(button), TouchPhase.Moved); // a finger slides onto the button
		Assert.NotNull(GameObject.Find(button));
		Scene.Tap(Gui(button), TouchPhase.Began);
		Host.Frame();
		Assert.True(root.animation.IsPlaying(scene));
		Assert.Null(GameObject.Find(button));
		// The fade appears between 0.9 and 1.1 s, and the scene has loaded within the next 5 s.
		Host.Run(0.9f);
		Assert.Null(GameObject.Find("gui_fadeToBlack(Clone)"));
		Host.Run(0.2f);
		Assert.NotNull(GameObject.Find("gui_fadeToBlack(Clone)"));
		Host.Run(5);
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void CorridorTutorialStepsThenMissionControl()
	{
		Scene.Start().NeedTutorial = true;
		TutorialGroup();
		Corridor();
		GUIText text = GameObject.Find("tut_text").guiText;
		Assert.StartsWith("Welcome", text.text);
		foreach (string step in new[] { "Should you wish", "This is the corridor", "First,let's" })
		{
			// Each Next tap changes the text and sets the assistant picture half as tall as it is
			// wide, and that size holds through the next frame.
			Scene.Tap(Gui("btn_next"), TouchPhase.Began);
			Assert.StartsWith(step, text.text);
			Rect picture = Gui("Assistant_pic").pixelInset;
			Assert.Equal(picture.width / 2, picture.height); // the art's aspect
			Host.Frame();
			Assert.Equal(picture, Gui("Assistant_pic").pixelInset);
		}
		Scene.Tap(Gui("gui_btn_missionControl(Clone)"), TouchPhase.Began);
		Host.Run(5);
		Assert.Equal("missionCtrl", Application.loadedLevelName);
	}

	[Fact]
	public void MissionControlBriefingOpensAndClosesThenFactoryGoesToMechbay()
	{
		dataManager data = Scene.Start();
		Mission(3, "Take the hill");
		data.setCurrentMissionDetail(3);
		MissionControl();
		GUITexture frame = Gui("frame");
		GUIText text = GameObject.Find("briefingtext").guiText;
		Assert.False(frame.enabled);

		// The briefing frame, text and close button show together with the current mission's
		// description; closing hides them.
		Scene.Tap(At("trigger_missionbrief"), TouchPhase.Began);
		Assert.True(frame.enabled && text.enabled && Gui("btn_close").enabled);
		Assert.Equal("Take the hill", text.text);
		Scene.Tap(Gui("btn_close"));
		Assert.False(frame.enabled || text.enabled);

		// The factory trigger loads mechbay at once, with no fade.
		Scene.Tap(At("trigger_factory"), TouchPhase.Began);
		Assert.Equal("mechbay", Application.loadedLevelName);
	}

	[Fact]
	public void MissionControlGoMissionFadesToBattle()
	{
		Scene.Start();
		MissionControl();
		Scene.Tap(At("trigger_gomission"), TouchPhase.Began);
		// After one second only the fade exists and no level has loaded; by five seconds
		// defaultBattle has loaded.
		Host.Run(1);
		Assert.NotNull(GameObject.Find("gui_fadeToBlack(Clone)"));
		Assert.Equal("", Application.loadedLevelName);
		Host.Run(4);
		Assert.Equal("defaultBattle", Application.loadedLevelName);
	}

	[Fact]
	public void MissionControlTutorialStepsThenMechbay()
	{
		Scene.Start().NeedTutorial = true;
		TutorialGroup();
		MissionControl();
		GUIText text = GameObject.Find("tut_text").guiText;
		foreach (string step in new[] { "This is the Mission Briefing", "tapping here", "By tapping here", "Now,it is time" })
		{
			Scene.Tap(Gui("btn_next"), TouchPhase.Began);
			Assert.StartsWith(step, text.text);
			Assert.Equal(Gui("Assistant_pic").pixelInset.width / 2, Gui("Assistant_pic").pixelInset.height);
		}
		Scene.Tap(At("trigger_factory"), TouchPhase.Began);
		Assert.Equal("mechbay", Application.loadedLevelName);
	}

	[Fact]
	public void TutorialSkipClearsTheFlagAsksForMissionZeroAndReloadsCorridor()
	{
		foreach (Func<GameObject> screen in new Func<GameObject>[] { Corridor, MissionControl })
		{
			// Runs once on each screen, calling Scene.Start again each time.
			dataManager data = Scene.Start();
			data.NeedTutorial = true;
			Mission(0, "First steps");
			TutorialGroup();
			screen();
			// Skip shows an exiting message. Within 5 s it clears NeedTutorial, loads mission 0's
			// description and reloads the corridor.
			Scene.Tap(Gui("btn_skip"), TouchPhase.Began);
			Assert.StartsWith("Exiting", GameObject.Find("tut_text").guiText.text);
			Host.Run(5);
			Assert.False(data.NeedTutorial);
			Assert.Equal("First steps", data.getMissionDescription());
			Assert.Equal("corridor", Application.loadedLevelName);
		}
	}

	[Fact]
	public void EndSceneOpensTheStoreAndQuitsAfterTheFade()
	{
		Scene.Start();
		Scene.Make("scnMusic", null, typeof(AudioSource));
		var gui = Scene.Textures(null, "ending_gui", "btn_googleapp", "btn_exitgame");
		Scene.Make("endCtrl").AddComponent<_endScnCtrl>();
		Host.Frame();
		// The ending picture is laid out 960 wide, the screen width that At also uses.
		Assert.Equal(960f, gui[0].pixelInset.width);

		// The store button opens its URL at once. Exit fades first and requests quit only after
		// about 5 s.
		Scene.Tap(gui[1]);
		Assert.Contains("play.google.com", Host.OpenedURL);
		Scene.Tap(gui[2]);
		Host.Run(1);
		Assert.NotNull(GameObject.Find("gui_fadeToBlack(Clone)"));
		Assert.False(Host.QuitRequested);
		Host.Run(4);
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void EscapeGoesBackToTitleWithoutKeepingMainCtrl()
	{
		foreach (Func<GameObject> screen in new Func<GameObject>[] { Corridor, MissionControl })
		{
			Scene.Start();
			screen();
			// Escape from either screen loads defaultScn and leaves no mainCtrl object behind.
			Host.KeysDown.Add(KeyCode.Escape);
			Host.Frame();
			Assert.Equal("defaultScn", Application.loadedLevelName);
			Assert.Null(GameObject.Find("mainCtrl"));
		}
	}
}
