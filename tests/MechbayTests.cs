/*
 * Exercises the mechbay scene's controller through the test host. Bay loads the level over a
 * started dataManager, fills four mech assets and the option icons, and builds every GUI element
 * the controller looks up by name. It then adds the controller and runs one frame, so the
 * controller starts against that set. Tests tap elements and check textures, texts, enabled flags,
 * PlayerPrefs keys and the level loaded. The static thumbs, locks and gui fields are rebuilt by
 * every Bay call and read by the helpers, so Bay must run first.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MechbayTests
{
	/// <summary>
	/// Thumbnails and lock icons in slot order, so index i pairs thumb i with lock i.
	/// </summary>
	static List<GUITexture> thumbs, locks;
	static Dictionary<string, GUIElement> gui;

	/// <summary>The mechbay scene loaded over a kept mainCtrl, with mechs Alpha (free) and Bravo (150) as scouts, Charlie (500) assault, Delta (100) siege.</summary>
	static dataManager Bay(int slot = 0, bool tutorial = false)
	{
		dataManager data = Scene.Start();
		// The level loads and one frame runs before the assets and GUI below are made.
		Application.LoadLevel("mechbay");
		Host.Frame();
		// The music test checks that this source stops playing.
		new GameObject("MusicSource", typeof(AudioSource)).tag = "MusicSource";
		string[] names = { "Alpha", "Bravo", "Charlie", "Delta" };
		int[] costs = { 0, 150, 500, 100 };
		MechTypeList[] types = { MechTypeList.Scout, MechTypeList.Scout, MechTypeList.Assult, MechTypeList.Siege };
		for (int i = 0; i < names.Length; i++)
		{
			MechInfo m = Scene.Asset<MechInfo>("Units/Mech/" + names[i]);
			m.str_mechname = names[i];
			m.str_mechdescription = names[i] + " info";
			m.int_mechunlockcost = costs[i];
			m.mechtype = types[i];
			// Named textures let Tex compare thumbnails by name.
			m.texture_mechthumbnail = new Texture { name = names[i] + "_thumb" };
			m.mechmodel_high = Scene.Prefab("Models/" + names[i]);
		}
		foreach (string icon in new[] { "music_on", "music_off", "sound_on", "sound_off" })
			Host.AddResource("Textures/GUIS/Option/" + icon, new Texture { name = icon });
		// CurrentSlot is set before createNewProfile. The profile starts with 200 RP, which the
		// unlock tests rely on.
		data.CurrentSlot = slot;
		data.createNewProfile(slot, "Ace");
		data.NeedTutorial = tutorial;

		gui = new Dictionary<string, GUIElement>();
		var all = new List<GUIElement>();
		all.AddRange(Scene.Textures(null, "gui_mbay_L_scroll", "gui_mbay_R_scroll", "gui_mechtype", "gui_unlockbtn",
			"gui_mechinformationtoggle", "gui_mechdescriptionframe", "gui_rp_frame", "gui_mechframe", "gui_msgboxtitleframe",
			"gui_mechnameframe", "gui_btn_missionbriefing", "gui_btn_startmission", "gui_msgbox"));
		thumbs = Scene.Textures(null, "gui_mechthumnail1", "gui_mechthumnail2", "gui_mechthumnail3");
		locks = Scene.Textures(null, "gui_lock1", "gui_lock2", "gui_lock3");
		// gui_msgbox is the last texture added so far; its transform parents the message texts and
		// buttons.
		Transform box = ((GUITexture)all[all.Count - 1]).transform;
		all.AddRange(Scene.Texts(null, "gui_rpvalue", "gui_mechdescriptiontext", "gui_mechname", "gui_unlockcostvalue"));
		all.AddRange(Scene.Texts(box, "gui_msgtext", "gui_msgbox_titletext"));
		foreach (string b in new[] { "confirm", "cancel", "ok" })
		{
			GUITexture t = Scene.Textures(box, "gui_msgbox_btn_" + b)[0];
			// Each button's label is its child.
			Scene.Texts(t.transform, "gui_msgbox_btntxt_" + b);
			all.Add(t);
		}
		Transform menu = Scene.Make("gui_optionMenu").transform;
		all.AddRange(Scene.Textures(menu, "btn_ExitGame", "btn_option_cancel", "btn_optionToggle", "btn_music", "btn_sound",
			"btn_returnTitle", "optionMsgboxframe", "btn_optionCancel", "btn_optionConfirm", "btn_surrender", "optionmenuback"));
		foreach (GUIElement e in all)
		{
			gui[e.name] = e;
			// The option buttons are wide, thin art: with the default inset their scaled rects overlap.
			if (e.transform.parent == menu && e.name != "optionmenuback" && e.name != "optionMsgboxframe")
				((GUITexture)e).pixelInset = new Rect(0, 0, 400, 50);
		}
		// The selected mech's model is expected to appear at this point.
		Scene.Make("spawnpoint").transform.position = new Vector3(1, 2, 3);
		Scene.Make("btnSoundSource", null, typeof(AudioSource));
		if (tutorial)
		{
			Transform grp = Scene.Make("Tut_guiGroup").transform;
			Scene.Textures(grp, "Assistant_pic", "btn_skip", "btn_next", "tut_messageframe");
			Scene.Texts(grp, "tut_text");
			// The group built here stands under that resource path for the controller to load.
			Host.AddResource("GUIAssets/Tut_guiGroup", grp.gameObject);
		}
		// Made last, once every element exists, and started by the frame that follows.
		Scene.Make("mechbayCtrl", null, typeof(_mechbay));
		Host.Frame();
		return data;
	}

	static void Press(string name) { Scene.Tap(gui[name], TouchPhase.Began); }
	static string Text(string name) { return ((GUIText)gui[name]).text; }
	/// <summary>
	/// Null for an empty thumbnail, so Shows can expect null for unused slots.
	/// </summary>
	static string Tex(GUITexture t) { return t.texture ? t.texture.name : null; }
	static void Shows(string[] expectedThumbs, bool[] expectedLocks)
	{
		Assert.Equal(expectedThumbs, thumbs.ConvertAll(Tex).ToArray());
		Assert.Equal(expectedLocks, locks.ConvertAll(l => l.enabled).ToArray());
	}

	[Fact]
	public void BrowseSwitchesClassSelectsMechAndTogglesInfo()
	{
		Bay();
		// Alpha costs 0, so it has no lock; Bravo costs 150 and is locked; the third slot is empty
		// and shows no lock.
		Shows(new[] { "Alpha_thumb", "Bravo_thumb", null }, new[] { false, true, false });
		Assert.Equal("Alpha", Text("gui_mechname"));

		// The right scroll moves to the assault class, which holds only Charlie.
		Press("gui_mbay_R_scroll");
		Assert.Equal("gui_mechtype_assaultMech", Tex((GUITexture)gui["gui_mechtype"]));
		Shows(new[] { "Charlie_thumb", null, null }, new[] { true, false, false });
		Assert.Equal("Charlie", Text("gui_mechname"));
		Press("gui_mbay_L_scroll");
		Assert.Equal("gui_mechtype_ScoutMech", Tex((GUITexture)gui["gui_mechtype"]));

		Scene.Tap(thumbs[1]);
		Assert.Equal("Bravo", Text("gui_mechname"));
		Assert.Equal("150", Text("gui_unlockcostvalue"));
		Assert.True(gui["gui_unlockcostvalue"].enabled);
		// Selecting Bravo destroys Alpha's model and places Bravo's at the spawn point.
		Assert.Null(GameObject.Find("Alpha(Clone)"));
		Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("Bravo(Clone)").transform.position);
		Scene.Tap(thumbs[2]); // an empty slot
		Assert.Equal("Bravo", Text("gui_mechname"));

		// The toggle hides the description frame and text, and a second tap shows them again.
		Press("gui_mechinformationtoggle");
		Assert.False(gui["gui_mechdescriptionframe"].enabled || gui["gui_mechdescriptiontext"].enabled);
		Press("gui_mechinformationtoggle");
		Assert.True(gui["gui_mechdescriptionframe"].enabled && gui["gui_mechdescriptiontext"].enabled);
		Assert.Equal("Bravo info", Text("gui_mechdescriptiontext"));
	}

	[Fact]
	public void UnlockWithEnoughRPDeductsCostAndStoresKey()
	{
		// Slot 1, so the keys read are playerRP_1 and S02_Bravo.
		Bay(1);
		Scene.Tap(thumbs[1]);
		Press("gui_unlockbtn");
		Assert.True(gui["gui_msgbox"].gameObject.activeSelf);
		Assert.Equal("Confirm Unlock ? ", Text("gui_msgtext"));

		Press("gui_msgbox_btn_confirm");
		Assert.False(gui["gui_msgbox"].gameObject.activeSelf);
		// 200 RP minus Bravo's 150 leaves 50, which the RP text also shows; the unlock is stored
		// as 1 under S02_Bravo.
		Assert.Equal(50, PlayerPrefs.GetInt("playerRP_1"));
		Assert.Equal(1, PlayerPrefs.GetInt("S02_Bravo"));
		Assert.False(locks[1].enabled);
		Assert.Equal("50", Text("gui_rpvalue"));
		Assert.False(gui["gui_unlockbtn"].enabled);
	}

	[Fact]
	public void UnlockRefusedWithTooFewRPAndCancelChangeNothing()
	{
		Bay();
		// Charlie costs 500, more than the 200 RP, so only the OK button shows with the refusal.
		Press("gui_mbay_R_scroll");
		Press("gui_unlockbtn");
		Assert.Equal("Insufficient RP !!", Text("gui_msgtext"));
		Assert.False(gui["gui_msgbox_btn_confirm"].gameObject.activeSelf);
		Press("gui_msgbox_btn_ok");
		Assert.False(gui["gui_msgbox"].gameObject.activeSelf);
		// Slot 0, so the unlock key would be S01_Charlie, and it stays unset.
		Assert.Equal(0, PlayerPrefs.GetInt("S01_Charlie"));
		// The box can be opened again after OK.
		Press("gui_unlockbtn");
		Assert.True(gui["gui_msgbox"].gameObject.activeSelf);
		Press("gui_msgbox_btn_ok");

		Press("gui_mbay_L_scroll");
		Scene.Tap(thumbs[1]);
		Press("gui_unlockbtn");
		Assert.Equal("Confirm Unlock ? ", Text("gui_msgtext"));
		// Cancel closes the box without spending RP or unlocking Bravo.
		Press("gui_msgbox_btn_cancel");
		Assert.False(gui["gui_msgbox"].gameObject.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("S01_Bravo"));
		Assert.True(locks[1].enabled);
		Assert.Equal(200, PlayerPrefs.GetInt("playerRP_0"));
		Assert.Equal("200", Text("gui_rpvalue"));
		// After a cancel, the confirm box opens again.
		Press("gui_unlockbtn");
		Assert.Equal("Confirm Unlock ? ", Text("gui_msgtext"));
		Assert.True(gui["gui_msgbox"].gameObject.activeSelf);
	}

	[Fact]
	public void LeaveForBriefingOrBattle()
	{
		Bay();
		Press("gui_btn_missionbriefing");
		Assert.Equal("missionCtrl", Application.loadedLevelName);
		// Each button loads another level, so the bay is built again before the second press.
		Bay();
		Press("gui_btn_startmission");
		Assert.Equal("defaultBattle", Application.loadedLevelName);
	}

	[Fact]
	public void OptionsSwitchSettingsReturnToTitleAndExit()
	{
		Bay();
		GUITexture music = (GUITexture)gui["btn_music"], sound = (GUITexture)gui["btn_sound"];
		// The music and sound buttons stay hidden until the option toggle is tapped.
		Assert.False(music.enabled);
		Scene.Tap(gui["btn_optionToggle"]);
		Assert.True(music.enabled && sound.enabled);
		// No surrender button is active in the mechbay.
		Assert.Null(GameObject.Find("btn_surrender"));

		// Each tap flips the setting between 1 and 0 in PlayerPrefs and swaps the icon; turning
		// music off also stops the music source.
		Scene.Tap(music);
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.Equal("music_off", Tex(music));
		Assert.False(GameObject.Find("MusicSource").audio.isPlaying);
		Scene.Tap(music);
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		Assert.Equal("music_on", Tex(music));
		Scene.Tap(sound);
		Assert.Equal(0, PlayerPrefs.GetInt("SoundFX"));
		Assert.Equal("sound_off", Tex(sound));
		Scene.Tap(sound);
		Assert.Equal(1, PlayerPrefs.GetInt("SoundFX"));
		Assert.Equal("sound_on", Tex(sound));

		Scene.Tap(gui["btn_optionToggle"]);
		Assert.False(music.enabled);
		Scene.Tap(gui["btn_optionToggle"]);
		// Exit asks first in the option message frame, and only the confirm button then quits.
		Scene.Tap(gui["btn_ExitGame"]);
		Assert.True(gui["optionMsgboxframe"].enabled);
		Assert.False(Host.QuitRequested);
		Scene.Tap(gui["btn_optionConfirm"]);
		Assert.True(Host.QuitRequested);

		// After return to title is asked, the same confirm button loads defaultScn and destroys
		// mainCtrl instead of quitting; until then the level stays mechbay.
		Scene.Tap(gui["btn_optionCancel"]);
		Scene.Tap(gui["btn_returnTitle"]);
		Assert.Equal("mechbay", Application.loadedLevelName);
		Scene.Tap(gui["btn_optionConfirm"]);
		Assert.Equal("defaultScn", Application.loadedLevelName);
		Assert.Null(GameObject.Find("mainCtrl"));
	}

	static GUIElement Tut(string name) { return GameObject.Find(name).GetComponent<GUIElement>(); }

	[Fact]
	public void TutorialWalksStepsShowsTappedMechAndStartsBattle()
	{
		Bay(0, true);
		Assert.StartsWith("This is Mechbay", ((GUIText)Tut("tut_text")).text);
		Rect picture = ((GUITexture)Tut("Assistant_pic")).pixelInset;
		// The assistant picture's inset keeps a height of half its width.
		Assert.Equal(picture.width / 2, picture.height); // the art's aspect
		// Two steps on reach the step about choosing a mech.
		Scene.Tap(Tut("btn_next"), TouchPhase.Began);
		Scene.Tap(Tut("btn_next"), TouchPhase.Began);
		Assert.StartsWith("You can choose which mech", ((GUIText)Tut("tut_text")).text);
		Scene.Tap(thumbs[1]);
		Host.Frame();
		Assert.Null(GameObject.Find("Alpha(Clone)"));
		Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("Bravo(Clone)").transform.position);
		Scene.Tap(thumbs[2]); // an empty slot
		Assert.NotNull(GameObject.Find("Bravo(Clone)"));

		// Seven more steps reach the last one, where the next button is disabled.
		for (int i = 0; i < 7; i++) Scene.Tap(Tut("btn_next"), TouchPhase.Began);
		Assert.StartsWith("And this button here will start", ((GUIText)Tut("tut_text")).text);
		Assert.False(Tut("btn_next").enabled);
		// Start mission fades to black. At 2 s the fade's alpha is about half and the level is
		// still mechbay; by 4.5 s the battle level has loaded.
		Scene.Tap(gui["gui_btn_startmission"]);
		Host.Run(2f);
		Assert.Equal("mechbay", Application.loadedLevelName);
		Assert.InRange(GameObject.Find("gui_fadeToBlack(Clone)").guiTexture.color.a, 0.4f, 0.6f);
		Host.Run(2.5f);
		Assert.Equal("defaultBattle", Application.loadedLevelName);
	}

	[Fact]
	public void TutorialSkipLeavesForCorridor()
	{
		dataManager data = Bay(0, true);
		// Skip turns the tutorial off and takes the mission name from Mission_0, then the corridor
		// level loads after the fade.
		Scene.Asset<MissionData>("Units/Mission/Mission_0").str_missionName = "First";
		Scene.Tap(Tut("btn_skip"));
		Assert.False(data.NeedTutorial);
		Assert.Equal("First", data.getMissionName());
		Host.Run(4.5f);
		Assert.Equal("corridor", Application.loadedLevelName);
	}
}
