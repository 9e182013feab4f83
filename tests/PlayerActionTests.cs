/*
 * Plays the battle's bottom menu through BattleFixture taps. Battle starts a fight with one
 * command centre, places and confirms it, waits for it to finish and for the bays' first mechs,
 * then opens the menu. Tests pick a menu button, tap tiles or buttons, and check material, energy,
 * messages and tagged objects. Placements follow one rule: the first tap on a tile shows a preview
 * tagged tmpBlds, and a second tap there confirms. Launch and Landed share the first bay at Bay
 * and the drop tile at Drop, and BayAt finds a bay by its exact position.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The player's actions through the bottom menu once the battle is in progress.</summary>
public class PlayerActionTests
{
	/// <summary>
	/// The four buttons the toggle shows and hides together.
	/// </summary>
	static readonly string[] BottomButtons = { "btn_buildBuilding", "btn_buildMech", "btn_attack", "btn_launchMech" };

	/// <summary>The battle with one command centre placed, in progress, and the bottom menu opened.</summary>
	static _battleCtrl_mk2 Battle(int material = 500, int energy = 300)
	{
		_battleCtrl_mk2 ctrl = BattleFixture.Start(commandCentres: 1, material: material, energy: energy);
		// Mech ranges of 200 (the fixture has 100) reach the nearest buildings from a drop tile.
		foreach (MechInfo m in BattleFixture.Mechs.Values)
			m.mechmodel_low.GetComponent<SphereCollider>().radius = m.mechmodel_low_r.GetComponent<SphereCollider>().radius = 200;
		// The first tap shows the centre's preview, and the second confirms it.
		BattleFixture.Tap(new Vector3(0, 0, 100));
		BattleFixture.Tap(new Vector3(0, 0, 100));
		Host.Run(2.1f); // the centre's yard becomes the centre, and the bays' first mechs are built
		Assert.Equal(GameStatus.InProgress, ctrl.getGameStatus());
		BattleFixture.Tap("btn_bldMenuExtend");
		return ctrl;
	}

	/// <summary>The message shown: the HUD copies it at the start of the next step.</summary>
	static string Msg() { Host.Frame(); return BattleFixture.Text("txt_ingameMsg").text; }
	static GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }
	/// <summary>
	/// Looks for a texture of that name among the objects found, so a destroyed or deactivated
	/// button counts as not shown.
	/// </summary>
	static bool Shown(string name) { return GameObject.FindObjectsOfType(typeof(GUITexture)).Cast<GUITexture>().Any(g => g.name == name); }

	[Fact]
	public void TheToggleOpensAndClosesTheFourButtons()
	{
		BattleFixture.Start(commandCentres: 1);
		BattleFixture.Tap(new Vector3(0, 0, 100));
		BattleFixture.Tap(new Vector3(0, 0, 100));
		Host.Frame();
		// Before the toggle, none of the four is shown.
		Assert.All(BottomButtons, b => Assert.False(Shown(b)));
		BattleFixture.Tap("btn_bldMenuExtend");
		Assert.All(BottomButtons, b => Assert.True(Shown(b)));
		BattleFixture.Tap("btn_bldMenuExtend");
		Assert.All(BottomButtons, b => Assert.False(Shown(b)));
	}

	[Fact]
	public void ABuildOrClosingTheMenuEndsAChosenAttack()
	{
		Battle();
		BattleFixture.Tap("btn_attack");
		BattleFixture.Tap("btn_buildBuilding"); // still an operation, so the island buttons wait
		BattleFixture.Tap("btn_toggleAIIsland");
		Assert.False(BattleFixture.Cam("AI_Camera").enabled);
		// With an attack under way and a silo picked, closing the menu cancels it, so no
		// cancel-attack button remains.
		BattleFixture.Tap("btn_attack");
		BattleFixture.Tap(Silo);
		BattleFixture.Tap("btn_bldMenuExtend");
		Assert.False(Shown("btn_cancelattack"));
		// The idle silo takes 200 damage and is gone by the next frame.
		Tagged("FriendlyBuilding").Single(b => b.transform.position == Silo).GetComponent<_bld_offensive>().ApplyDamage(200);
		Host.Frame(); // a silo about to fire takes no damage
		Assert.DoesNotContain(Tagged("FriendlyBuilding"), b => b.transform.position == Silo);
		BattleFixture.Tap("btn_bldMenuExtend");
		// A launch is queued but not started; closing the menu returns the mech to idling.
		Launch(queueOnly: true);
		BattleFixture.Tap("btn_bldMenuExtend");
		Assert.Equal(MechStatus.Idling, BayAt(Bay).MECH.GetComponent<_mech_behavior>().MECHSTATUS);
	}

	[Fact]
	public void ABuildingIsPaidForPlacedAsAYardAndReplacedByItsTypeAfterItsBuildTime()
	{
		_battleCtrl_mk2 ctrl = Battle();
		BattleFixture.Tap("btn_buildBuilding");
		BattleFixture.Tap("btn_building_storage");
		BattleFixture.Tap("bld_thumbnail_02"); // Battery, Warehouse
		// The warehouse costs 100 and takes 1 second to build.
		Assert.Equal("Cost: 100", BattleFixture.Text("build_buildcost").text);
		Assert.Equal("Build Time: 1", BattleFixture.Text("build_buildtime").text);
		Vector3 tile = new Vector3(-100, 0, 0);
		BattleFixture.Tap(tile);
		Assert.Equal(tile, GameObject.FindGameObjectWithTag("tmpBlds").transform.position);
		Assert.Equal("Tab again to confirm.", Msg());
		// The second tap on the same tile confirms, and 500 - 100 leaves 400 material.
		BattleFixture.Tap(tile);
		Host.Frame();
		Assert.Equal(400, ctrl.getCurrentMaterial());
		Assert.Equal("Building construction has begun", Msg());
		// A construction yard stands on the tile until the build time passes.
		GameObject yard = Tagged("FriendlyBuilding").Single(b => b.GetComponent<ConYardBehavior>());
		Assert.Equal(tile, yard.transform.position);
		// 1.1 s passes the 1-second build time. The warehouse replaces the yard, and the material
		// cap shown becomes 1500.
		Host.Run(1.1f);
		GameObject warehouse = Tagged("FriendlyBuilding").Single(b => b.transform.position == tile);
		Assert.NotNull(warehouse.GetComponent<_bld_M_Cap>());
		Assert.EndsWith("/1500", BattleFixture.Text("txt_MaterialAmount").text);
	}

	[Fact]
	public void WithTooLittleMaterialNothingIsBuilt()
	{
		_battleCtrl_mk2 ctrl = Battle(material: 50);
		BattleFixture.Tap("btn_buildBuilding");
		BattleFixture.Tap("btn_building_storage");
		Vector3 tile = new Vector3(-100, 0, 0);
		BattleFixture.Tap(tile);
		// Confirming with 50 material, below the 100 cost, spends nothing and places nothing.
		BattleFixture.Tap(tile);
		Assert.Equal("Insufficient material!!", Msg());
		Assert.Equal(50, ctrl.getCurrentMaterial());
		Assert.DoesNotContain(Tagged("FriendlyBuilding"), b => b.transform.position == tile);
	}

	/// <summary>
	/// Positions the tests use: the fixture's first mech bay and silo, and a free tile for a new
	/// bay.
	/// </summary>
	static readonly Vector3 Bay = new Vector3(100, 0, 100), Silo = new Vector3(100, 0, -100), NewBay = new Vector3(-100, 0, 0);
	/// <summary>
	/// Single throws unless exactly one friendly building stands at that exact position.
	/// </summary>
	static _bld_Mechbay BayAt(Vector3 at) { return Tagged("FriendlyBuilding").Single(b => b.transform.position == at).GetComponent<_bld_Mechbay>(); }

	[Fact]
	public void AMechIsPaidForAndStandsInItsBayAfterItsBuildTime()
	{
		_battleCtrl_mk2 ctrl = Battle();
		BattleFixture.Tap("btn_buildBuilding"); // a new bay, as the first one holds a mech from the start
		BattleFixture.Tap("bld_thumbnail_01"); // MechBay, MissileSilo
		BattleFixture.Tap(NewBay);
		BattleFixture.Tap(NewBay);
		Host.Run(1.1f);
		BattleFixture.Tap("btn_buildMech");
		BattleFixture.Tap("btn_mech_assultmech");
		// The first thumbnail now shows the assault class's texture.
		Assert.Equal("thb_Assult", BattleFixture.Texture("bld_thumbnail_01").texture.name);
		BattleFixture.Tap(NewBay);
		Assert.Equal("Tab again to confirm.", Msg());
		int material = ctrl.getCurrentMaterial();
		// Confirms by tapping the preview's own position.
		BattleFixture.Tap(GameObject.FindGameObjectWithTag("tmpBlds").transform.position);
		Assert.Equal("Mech construction has begun", Msg());
		// The assault mech costs 100 material, and the bay cannot take another order while it
		// builds.
		Assert.Equal(material - 100, ctrl.getCurrentMaterial());
		Assert.False(BayAt(NewBay).CanThisBuildMech);
		// 2.1 s passes the build time. The mech then stands in the bay as a FriendlyMech, idle and
		// ready to launch.
		Host.Run(2.1f);
		_bld_Mechbay bay = BayAt(NewBay);
		Assert.True(bay.IsMechInBase && bay.CanThisBuildLaunch);
		Assert.Equal("Assult_b(Clone)", bay.MECH.name);
		Assert.Equal("FriendlyMech", bay.MECH.tag);
		Assert.Equal(MechStatus.Idling, bay.MECH.GetComponent<_mech_behavior>().MECHSTATUS);
	}

	/// <summary>
	/// True when the preview holds a clone of the named model.
	/// </summary>
	static bool Preview(string model) { return GameObject.FindGameObjectWithTag("tmpBlds").transform.Find(model + "_b(Clone)") != null; }

	[Fact]
	public void ThePreviewFollowsTheThumbnailPickedAfterItAndAnEmptyMechTypeBuildsNothing()
	{
		_battleCtrl_mk2 ctrl = Battle();
		// With Assult and Siege retyped as scouts, the siege class is empty and the scout class
		// lists Assult, Scout and Siege.
		BattleFixture.Mechs["Assult"].mechtype = BattleFixture.Mechs["Siege"].mechtype = MechTypeList.Scout;
		BattleFixture.Tap("btn_buildBuilding");
		BattleFixture.Tap("bld_thumbnail_02"); // MechBay, MissileSilo
		// The tile is tapped before the later picks, so the preview must follow each category
		// switch: defensive shows Turret, offensive shows MechBay.
		BattleFixture.Tap(NewBay);
		BattleFixture.Tap("bld_thumbnail_01");
		BattleFixture.Tap("btn_building_Denfensive");
		Assert.True(Preview("Turret"));
		BattleFixture.Tap("btn_building_offensive");
		Assert.True(Preview("MechBay"));
		BattleFixture.Tap(NewBay);
		Host.Run(1.1f);
		BattleFixture.Tap("btn_buildMech");
		BattleFixture.Tap("btn_mech_siegemech"); // none left of its type
		BattleFixture.Tap(NewBay);
		BattleFixture.Tap("btn_buildBuilding"); // and back, to start the mech menu afresh
		BattleFixture.Tap("btn_buildMech");
		BattleFixture.Tap("bld_thumbnail_02"); // Assult, Scout, Siege
		BattleFixture.Tap(NewBay);
		// Picking thumbnail 01 after the tile swaps the preview to Assult.
		BattleFixture.Tap("bld_thumbnail_01");
		Assert.True(Preview("Assult"));
		// Switching to the empty siege class leaves nothing to build, so confirming spends no
		// material.
		BattleFixture.Tap("btn_mech_siegemech");
		int material = ctrl.getCurrentMaterial();
		BattleFixture.Tap(GameObject.FindGameObjectWithTag("tmpBlds").transform.position);
		Assert.Equal(material, ctrl.getCurrentMaterial());
	}

	static readonly Vector3 Mine = new Vector3(1900, 0, -100);

	[Fact]
	public void AMissileStrikeCostsEnergyAndTheSilosProjectileTakesTheTargetsHealth()
	{
		_battleCtrl_mk2 ctrl = Battle();
		// A curved one-shot weapon with 200 damage, enough to destroy the building at Mine.
		BattleFixture.Weapon.thisweaponbehavior = WeaponBehaviorType.OneShot_curve;
		BattleFixture.Weapon.int_wepdamage = 200;
		BattleFixture.Tap("btn_attack");
		Assert.Equal("Select a missile silo", Msg());
		// After the silo is picked, target taps go through the attack camera.
		BattleFixture.Tap(Silo);
		Assert.Equal("Select a target location.", Msg());
		Camera attack = BattleFixture.Cam("Attack_Camera");
		BattleFixture.Tap(Mine, attack);
		// The second tap confirms the target, and the strike costs 100 energy, taking 300 down to
		// 200.
		BattleFixture.Tap(Mine, attack);
		Assert.Equal(200, ctrl.getCurrentEnergy());
		Host.Frame();
		// One projectile is in the air and the silo is on cooldown.
		Assert.Single(Tagged("FriendlyAirWeapon"));
		Assert.True(Tagged("FriendlyBuilding").Single(b => b.transform.position == Silo).GetComponent<_bld_offensive>().IsBldOnCoolDown());
		// Four seconds let the projectile land and the building be removed.
		Host.Run(4);
		Assert.DoesNotContain(Tagged("AIBuilding"), b => b.transform.position == Mine);
		Assert.Equal("An enemy building is destroyed", Msg());
	}

	[Fact]
	public void AMissileStrikeNeedsEnergyNoWaveOutAndNoAttackOnThePlayer()
	{
		// Each case starts a fresh battle; 50 energy is too little to attack.
		Battle(energy: 50);
		BattleFixture.Tap("btn_attack");
		Assert.Equal("Insufficient energy!!", Msg());

		Battle();
		// A launched raid blocks a missile attack.
		Launch();
		BattleFixture.Tap("btn_attack");
		Assert.Equal("Offensive operation in progress!!", Msg());

		_battleCtrl_mk2 ctrl = Battle();
		ctrl.GetComponent<_ai_behavior>().incomingMech(); // as the AI's raid does
		BattleFixture.Tap("btn_attack");
		Assert.Equal("Defensive operation in progress!!", Msg());
	}

	/// <summary>
	/// A drop tile on the AI's side, reached through the attack camera.
	/// </summary>
	static readonly Vector3 Drop = new Vector3(2250, 0, 0);

	/// <summary>Launch, the first bay (its mech built by now), a drop tile, confirm: the mech is queued
	/// and the cost shown; then Launch.</summary>
	static void Launch(bool queueOnly = false)
	{
		BattleFixture.Tap("btn_launchMech");
		// The first bay, whose mech was built during Battle's wait.
		BattleFixture.Tap(Bay);
		// The drop tiles lie under the launch menu: the camera pad moves the view 150 further in.
		Vector2 up = BattleFixture.Texture("btn_hitTest_Up").GetScreenRect().center;
		for (int i = 0; i < 15; i++) Scene.Tap(up, TouchPhase.Stationary);
		// One frame, so the camera move applies before the drop taps.
		Host.Frame();
		BattleFixture.Tap(Drop, BattleFixture.Cam("Attack_Camera"));
		BattleFixture.Tap(Drop, BattleFixture.Cam("Attack_Camera"));
		// The mech waits to launch, with its thumbnail in the first launch slot and 200 energy
		// shown as the cost.
		_mech_behavior mech = BayAt(Bay).MECH.GetComponent<_mech_behavior>();
		Assert.Equal(MechStatus.PrepareToLaunch, mech.MECHSTATUS);
		Assert.Same(mech.MechThumbnail, BattleFixture.Texture("launchgrp_01").texture);
		Assert.Equal("200 Energy", BattleFixture.Text("gui_energycost").text);
		// queueOnly stops before the launch button, leaving the mech queued.
		if (queueOnly) return;
		BattleFixture.Tap("btn_launch");
	}

	static _mech_behavior Landed()
	{
		_mech_behavior mech = BayAt(Bay).MECH.GetComponent<_mech_behavior>();
		// Runs up to 2000 frames until the mech leaves InTransit, so a drop that never lands ends
		// the wait instead of hanging.
		for (int i = 0; i < 2000 && mech.MECHSTATUS == MechStatus.InTransit; i++) Host.Frame();
		return mech;
	}

	[Fact]
	public void AMechRaidDropsTheMechWhereItAttacksAndTheWaveEndsWithIt()
	{
		_battleCtrl_mk2 ctrl = Battle();
		BattleFixture.Weapon.int_wepdamage = 200;
		Launch();
		// 300 energy minus the 200 launch cost.
		Assert.Equal(100, ctrl.getCurrentEnergy());
		// The transport carrying the mech, counted as one launch.
		Assert.Single(Tagged("FriendlyAirForce"));
		OffensiveMonitor monitor = ctrl.getMechMonitor();
		Assert.Equal(1, monitor.getLaunchedCount());

		_mech_behavior mech = Landed();
		Assert.Equal(MechStatus.Attacking, mech.MECHSTATUS);
		// The mech lands at the drop tile's x and starts attacking.
		Assert.Equal(Drop.x, mech.transform.position.x, 0);
		Host.Run(3);
		// After 3 s the AI building at (2100, 0, 0), 150 from the drop and inside the 200 range,
		// is destroyed by the 200-damage weapon.
		Assert.DoesNotContain(Tagged("AIBuilding"), b => b.transform.position == new Vector3(2100, 0, 0));
		// Here the AI's own mech turns on it and shoots it down (else it is fetched home after its battle
		// time); either way the wave is over and the player may attack again.
		for (int i = 0; i < 3000 && !monitor.CanILaunch(); i++) Host.Frame();
		// The launched count is back to 0, and a missile attack is allowed again.
		Assert.Equal(0, monitor.getLaunchedCount());
		BattleFixture.Tap("btn_attack");
		Assert.Equal("Select a missile silo", Msg());
	}

	[Fact]
	public void AfterAFriendlyDropTheTrackButtonTakesTheCameraToTheDropPoint()
	{
		Battle();
		Launch();
		// The track button stays disabled until the mech lands.
		Assert.False(BattleFixture.Texture("btn_track").enabled);
		Landed();
		Assert.True(BattleFixture.Texture("btn_track").enabled);
		BattleFixture.Tap("btn_track");
		Camera ai = BattleFixture.Cam("AI_Camera");
		Assert.True(ai.enabled);
		// Tracking enables the AI camera 250 short of the drop on x, at height 550 and level with
		// it on z.
		Assert.Equal(new Vector3(Drop.x - 250, 550, Drop.z), ai.transform.position);
	}
}
