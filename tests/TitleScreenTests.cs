/*
 * These tests drive the title-screen controller through a scene that Open builds, tapping its GUI
 * elements and then checking the camera, the slot rows, PlayerPrefs keys and the shared
 * dataManager. Open must run before any tap, because it fills the ui lookup by element name and
 * only afterwards creates titleCtrl and runs a first frame. OpenSlots adds the start tap and runs
 * the host, which the first test shows is long enough for the camera to reach the monitor. Save
 * writes a slot's profile keys, and the tests then check how the screen and dataManager read them
 * back.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The title screen (scene "defaultScn"): _titlPgeCtrl with mainCtrl's dataManager.</summary>
public class TitleScreenTests
{
	const TouchPhase Began = TouchPhase.Began;
	/// <summary>
	/// xUnit builds a new class instance for every test, so each test gets the dataManager from its
	/// own Scene.Start call.
	/// </summary>
	readonly dataManager data = Scene.Start();
	readonly Dictionary<string, GUIElement> ui = new Dictionary<string, GUIElement>();
	/// <summary>
	/// The same position is given to monitorCamPos, and the first test requires the camera to end
	/// within 0.1 of it.
	/// </summary>
	readonly Vector3 monitor = new Vector3(2, 1, -3);

	/// <summary>The scene's part: camera, camera points, the screen's GUI, the fade prefab, two mechs (asset files in another order than their names), the missions.</summary>
	void Open()
	{
		new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
		Scene.Make("init_camPos").transform.position = new Vector3(0, 1, -10);
		Scene.Make("init_camPos_target").transform.position = new Vector3(0, 1, 0);
		Scene.Make("monitorCamPos").transform.position = monitor;
		Scene.Make("monitorCamPos_target").transform.position = new Vector3(2, 1, 0);
		Add(Scene.Textures(null, "btn_startgame", "title_logo", "btn_credit", "credits_screen", "btn_creditClose",
			"gui_slotSelection_title", "gui_profileCreation_title", "gui_msgbox_msg"));
		Transform slots = ui["gui_slotSelection_title"].transform, panel = ui["gui_profileCreation_title"].transform;
		for (int i = 0; i < 3; i++)
		{
			Add(Scene.Textures(slots, "gui_word_name" + i, "gui_word_Lvl" + i, "gui_word_RP" + i));
			Add(Scene.Texts(slots, "gui_playername" + i, "gui_playerLVL" + i, "gui_playerRP" + i));
			Add(Scene.Textures(null, "gui_btn_delete_" + i, "gui_saveslot_clickarea" + i));
		}
		Add(Scene.Textures(panel, "gui_btn_confirm", "gui_btn_Clear", "gui_btn_cancel", "gui_tutorial_txt", "gui_check"));
		Add(Scene.Texts(panel, "gui_playernam_input", "gui_profilecreation_alertmsg"));
		Add(Scene.Textures(ui["gui_msgbox_msg"].transform, "gui_msgbox_btnConfirm", "gui_msgbox_btnCancel"));
		Scene.Prefab("GUIAssets/gui_fadeToBlack", typeof(GUITexture));
		// The mech names do not follow the asset file order, as the summary notes. Brute costs 500
		// and Alpha costs 0, and the profile-creation test relies on this: Alpha starts unlocked
		// and Brute starts locked.
		foreach (var (file, name, cost) in new[] { ("Mk1", "Brute", 500), ("Mk2", "Alpha", 0) })
		{
			MechInfo mech = Scene.Asset<MechInfo>("Units/Mech/" + file);
			mech.MechName = name;
			mech.MechUnlockCost = cost;
		}
		// Mission -1 is the one a new profile with the tutorial is sent to. Mission 2 matches the
		// saved level 2 in the continue test.
		foreach (int id in new[] { -1, 0, 2 }) Scene.Asset<MissionData>("Units/Mission/Mission_" + id).MissionID = id;
		// The controller is created last, so every object and asset above already exists before
		// its first frame.
		Scene.Make("titleCtrl", null, typeof(_titlPgeCtrl));
		Host.Frame();
	}

	/// <summary>
	/// Any element with a name that is already in the lookup overwrites the earlier entry. The loop
	/// index in each name keeps the three rows apart.
	/// </summary>
	void Add(IEnumerable<GUIElement> elements) { foreach (GUIElement e in elements) ui[e.name] = e; }

	/// <summary>The title screen, then start tapped and the camera's glide to the monitor run out.</summary>
	void OpenSlots()
	{
		Open();
		Scene.Tap(ui["btn_startgame"], Began);
		Host.Run(5);
	}

	static void Save(int slot, string name, int lvl)
	{
		PlayerPrefs.SetString("playerName_" + slot, name);
		PlayerPrefs.SetInt("playerRP_" + slot, 350);
		PlayerPrefs.SetInt("unlockedLvl_" + slot, lvl);
		PlayerPrefs.SetInt("Slot_" + slot, 1);
	}

	/// <summary>
	/// The cast fails if prefix + i names a texture rather than a GUIText.
	/// </summary>
	string[] Shown(string prefix) { return Enumerable.Range(0, 3).Select(i => ((GUIText)ui[prefix + i]).text).ToArray(); }
	string Text(string name) { return ((GUIText)ui[name]).text; }
	bool Shows(string name) { return ui[name].gameObject.activeInHierarchy; }

	/// <summary>Taps the name field and types on the keyboard it opens.</summary>
	void Type(string name)
	{
		Scene.Tap(ui["gui_playernam_input"], Began);
		Host.Keyboard.text = name;
		Host.Keyboard.done = true;
		Host.Frame();
	}

	/// <summary>Taps a delete button low down: at this screen size its slot's tap area covers the button's upper part.</summary>
	void TapDelete(int slot)
	{
		Rect r = ui["gui_btn_delete_" + slot].GetScreenRect();
		// The tap lands two pixels above the rect's y edge, which is the low part of the button,
		// so it reaches the button rather than the slot's tap area.
		Scene.Tap(new Vector2(r.center.x, r.y + 2), Began);
	}

	[Fact]
	public void StartGlidesToTheMonitorAndShowsEachSlotAsSaved()
	{
		Save(1, "Bee", 3);
		Open();
		Scene.Tap(ui["btn_startgame"], Began);
		// Start and the logo are disabled as soon as start is tapped. The slot panel stays hidden
		// until the glide has run.
		Assert.False(ui["btn_startgame"].enabled || ui["title_logo"].enabled);
		Assert.False(Shows("gui_slotSelection_title"));

		Host.Run(5);
		Assert.True(Vector3.Distance(Camera.main.transform.position, monitor) < 0.1f);
		Assert.True(Shows("gui_slotSelection_title"));
		// Empty slots show "" and "0". Slot 1 shows the name, level 3 and RP 350 that Save wrote.
		Assert.Equal(new[] { "", "Bee", "" }, Shown("gui_playername"));
		Assert.Equal(new[] { "0", "3", "0" }, Shown("gui_playerLVL"));
		Assert.Equal(new[] { "0", "350", "0" }, Shown("gui_playerRP"));
		Assert.Equal(new[] { false, true, false }, Enumerable.Range(0, 3).Select(i => ui["gui_btn_delete_" + i].enabled));
	}

	[Fact]
	public void ProfileCreatedInAnEmptySlotFadesToTheCorridorWithTheTutorial()
	{
		OpenSlots();
		Scene.Tap(ui["gui_saveslot_clickarea2"], Began);
		Assert.True(Shows("gui_btn_confirm"));
		Assert.False(Shows("gui_slotSelection_title"));
		Type("Ace");
		Assert.Equal("Ace", Text("gui_playernam_input"));

		Scene.Tap(ui["gui_btn_confirm"], Began);
		Assert.Equal("Ace", PlayerPrefs.GetString("playerName_2"));
		// Because the default is -9, each 0 here must be a value that was actually written, not a
		// missing key. A new profile gets 200 RP, level 0, the slot flag set, Alpha unlocked and
		// Brute locked.
		Assert.Equal(new[] { 200, 0, 1, 1, 0 }, new[] { "playerRP_2", "unlockedLvl_2", "Slot_2", "S03_Alpha", "S03_Brute" }
			.Select(k => PlayerPrefs.GetInt(k, -9)));
		Assert.NotNull(GameObject.Find("gui_fadeToBlack(Clone)"));
		// No level has loaded yet, because loading waits for the fade prefab to run.
		Assert.Equal("", Application.loadedLevelName);

		Host.Run(5);
		Assert.Equal("corridor", Application.loadedLevelName);
		Assert.Equal(2, data.CurrentSlot);
		Assert.True(data.NeedTutorial);
		// A new profile needs the tutorial, so the mission ID is -1.
		Assert.Equal(-1, data.getMissionID());
	}

	[Theory]
	[InlineData("", false, "Nothing is entered")]
	[InlineData("Abcdefghijk", false, "Name must not be over 10 characters")]
	[InlineData("Ace", true, "Nothing is entered")]
	public void RejectedNameShowsAnAlertAndWritesNoProfile(string typed, bool clear, string alert)
	{
		OpenSlots();
		Scene.Tap(ui["gui_saveslot_clickarea0"], Began);
		Type(typed);
		// In the third case, Clear resets the field to its prompt text, so confirm sees an empty
		// name just as in the first case.
		if (clear)
		{
			Scene.Tap(ui["gui_btn_Clear"], Began);
			Assert.Equal("Tab here to enter", Text("gui_playernam_input"));
		}
		Scene.Tap(ui["gui_btn_confirm"], Began);
		Assert.Equal(alert, Text("gui_profilecreation_alertmsg"));

		Host.Run(5);
		// Even after the host runs on, a rejected name leaves no slot keys behind and loads no
		// level.
		Assert.False(PlayerPrefs.HasKey("playerName_0") || PlayerPrefs.HasKey("Slot_0"));
		Assert.Equal("", Application.loadedLevelName);
	}

	[Fact]
	public void SavedProfileContinuesToTheMissionOfItsLevel()
	{
		Save(1, "Bee", 2);
		// Slot 1's mech key uses the S02_ prefix, in the same way that slot 2's keys above use
		// S03_.
		PlayerPrefs.SetInt("S02_Brute", 1);
		// This is set to true beforehand to show that continuing a saved profile clears it.
		data.NeedTutorial = true;
		OpenSlots();
		Scene.Tap(ui["gui_saveslot_clickarea1"], Began);

		Host.Run(5);
		Assert.Equal("corridor", Application.loadedLevelName);
		Assert.Equal(1, data.CurrentSlot);
		Assert.Equal(new[] { "Brute" }, data.getUnlockedMechList().Select(m => m.MechName));
		// Brute, at index 0, reads 0, and Alpha, at index 1, reads 1.
		Assert.Equal(new[] { 0, 1 }, new[] { 0, 1 }.Select(i => data.getMechLockInformation(i)));
		data.unlockMech("Alpha");
		// Unlocking Alpha appends it after Brute in the list.
		Assert.Equal(new[] { "Brute", "Alpha" }, data.getUnlockedMechList().Select(m => m.MechName));
		Assert.Equal(2, data.getMissionID());
		Assert.False(data.NeedTutorial);
		Assert.False(data.isProfileNew(1));
	}

	[Fact]
	public void DeleteAsksFirstThenClearsTheSlotAndCancelLeavesIt()
	{
		Save(0, "Ace", 1);
		OpenSlots();
		TapDelete(0);
		Assert.True(Shows("gui_msgbox_btnCancel"));
		Assert.False(Shows("gui_slotSelection_title"));
		Scene.Tap(ui["gui_msgbox_btnCancel"], Began);
		Assert.True(Shows("gui_slotSelection_title"));
		Assert.Equal("Ace", Shown("gui_playername")[0]);
		Assert.False(data.isProfileNew(0));

		TapDelete(0);
		Scene.Tap(ui["gui_msgbox_btnConfirm"], Began);
		// One more frame runs after confirm before the cleared slot is checked.
		Host.Frame();
		Assert.True(data.isProfileNew(0));
		Assert.True(Shows("gui_slotSelection_title"));
		// After deletion the slot shows the same "", "0", "0" values as a slot that was never
		// saved.
		Assert.Equal(new[] { "", "0", "0" }, new[] { "gui_playername0", "gui_playerLVL0", "gui_playerRP0" }.Select(Text));
		Assert.False(ui["gui_btn_delete_0"].enabled);
		Assert.Equal("", Application.loadedLevelName);
	}

	[Fact]
	public void CreditButtonShowsTheCreditScreenAndCloseHidesIt()
	{
		Open();
		Scene.Tap(ui["btn_credit"], Began);
		Assert.True(ui["credits_screen"].enabled);
		Assert.False(ui["btn_startgame"].enabled);
		Scene.Tap(ui["btn_creditClose"], Began);
		Assert.False(ui["credits_screen"].enabled || ui["btn_creditClose"].enabled);
		Assert.True(ui["btn_startgame"].enabled);
	}

	[Fact]
	public void EscapeQuits()
	{
		Open();
		// The Escape key is held down for one frame, and that frame is enough to request a quit.
		Host.KeysDown.Add(KeyCode.Escape);
		Host.Frame();
		Assert.True(Host.QuitRequested);
	}
}
