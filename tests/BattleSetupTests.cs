/*
 * Checks how a battle begins. BattleFixture.Start builds the scene and returns the controller. A
 * tap on a tile previews a command centre and a second tap places it. The battle stays in Init
 * until the start-mission button is tapped or the last allowed centre is placed. Map, HUD and both
 * sides' buildings are read back by name and tag after a couple of frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleSetupTests
{
	/// <summary>
	/// Counts the active objects carrying the tag.
	/// </summary>
	static int Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

	[Fact]
	public void StartLaysOutTheHudBuildsTheMapAndBothSidesAndShowsTheBuildableTiles()
	{
		_battleCtrl_mk2 ctrl = BattleFixture.Start();
		Host.Frames(2); // the pre-placed yards turn into their buildings

		Assert.Equal(GameStatus.Init, ctrl.getGameStatus());
		Assert.Equal("Place Command Center", BattleFixture.Text("txt_ingameMsg").text);
		Assert.Equal("500/1000", BattleFixture.Text("txt_MaterialAmount").text);
		Assert.Equal("300/1000", BattleFixture.Text("txt_EnergyAmount").text);
		// The energy bar's width is its share of a full bar that is 15% of the screen wide: 300 of
		// 1000 gives 0.3.
		Assert.Equal(0.3f, BattleFixture.Texture("gui_EnergyBar").pixelInset.width / (Screen.width * 0.15f), 3);
		Assert.Equal(new Rect(Screen.width * 0.015f, Screen.height * 0.015f, Screen.width * 0.025f, Screen.width * 0.0125f),
			BattleFixture.Texture("btn_bldMenuExtend").pixelInset);

		Assert.Null(GameObject.Find("pfb_mission_01(Clone)"));
		Assert.NotNull(GameObject.Find("battle_decor_08(Clone)"));
		Random.seed = 8; // its first draw of 1 to 10 is 10
		// Called on a fresh instance right after seeding, so the decor it adds follows from the
		// seed.
		new randomBackground().instanceRandomBackground();
		Assert.NotNull(GameObject.Find("battle_decor_10(Clone)"));
		Assert.Equal("terraincollidable", GameObject.Find("terrain_Collidable(Clone)").tag);
		// Before any centre is placed there are seven buildable tiles and two unbuildable ones.
		Assert.Equal(7, Tagged("BuildableTile"));
		Assert.Equal(2, Tagged("UnbuildableTile"));

		GameObject[] friendly = GameObject.FindGameObjectsWithTag("FriendlyBuilding");
		GameObject[] ai = GameObject.FindGameObjectsWithTag("AIBuilding");
		// The friendly side is the pre-placed mech bay and missile silo, in that order. The AI
		// side has six buildings, two of them bld_Special.
		Assert.Equal(new[] { "MechBay_b(Clone)", "MissileSilo_b(Clone)" }, friendly.Select(b => b.name));
		Assert.NotNull(friendly[0].GetComponent<_bld_Mechbay>());
		Assert.Equal(6, ai.Length);
		Assert.Equal(2, ai.Count(b => b.GetComponent<bld_Special>()));
		Assert.Equal(new Vector3(2100, 0, 0), ai[0].transform.position);
	}

	[Fact]
	public void TappedTilePreviewsTheCommandCentreAndStartMissionBeginsTheBattle()
	{
		_battleCtrl_mk2 ctrl = BattleFixture.Start();
		Vector3 tile = new Vector3(-100, 0, 0);
		// The first tap only previews: a tmpBlds object stands on the tile.
		BattleFixture.Tap(tile);
		GameObject preview = GameObject.FindGameObjectWithTag("tmpBlds");
		Assert.Equal(tile, preview.transform.position);

		// The second tap places the centre and removes the preview. With the default count the
		// battle stays in Init, and the thumbnail's texture is cleared.
		BattleFixture.Tap(tile);
		Host.Frame();
		Assert.Null(GameObject.FindGameObjectWithTag("tmpBlds"));
		Assert.Equal(GameStatus.Init, ctrl.getGameStatus());
		Assert.Null(BattleFixture.Texture("thb_commandcenter_02").texture);

		BattleFixture.Tap("btn_startMission");
		// After 1.2 s the yard has become the command centre on the tapped tile, and no buildable
		// tiles are left.
		Host.Run(1.2f);
		Assert.Equal(GameStatus.InProgress, ctrl.getGameStatus());
		Assert.Equal(1, ctrl.getPlayerCommandCenterCount());
		Assert.Null(GameObject.Find("gui_intMission"));
		Assert.Equal(0, Tagged("BuildableTile"));
		GameObject centre = GameObject.FindGameObjectsWithTag("FriendlyBuilding").Single(b => b.GetComponent<bld_Special>());
		Assert.Equal(tile, centre.transform.position);
	}

	[Fact]
	public void PlacingTheLastAllowedCommandCentreBeginsTheBattle()
	{
		// With commandCentres 1, placing that single centre starts the battle with no start
		// button.
		_battleCtrl_mk2 ctrl = BattleFixture.Start(commandCentres: 1);
		BattleFixture.Tap(new Vector3(0, 0, 100));
		BattleFixture.Tap(new Vector3(0, 0, 100));
		Host.Frame();
		Assert.Equal(GameStatus.InProgress, ctrl.getGameStatus());
		Assert.Equal(1, ctrl.getPlayerCommandCenterCount());
	}
}
