/*
 * Drives each developer test script on top of a started battle. Each test builds or finds the
 * objects the script's fields point at, sets those fields on a fresh component, then sends input
 * (a click at the screen origin or key presses). It then advances frames or game time and checks
 * tags, positions and status. Input reaches the scripts only through Host, so every check comes
 * after at least one Frame. State is shared through BattleFixture and GameObject.Find, so names
 * such as "MissileSilo_b(Clone)" must match what the scene spawns.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The developer test scripts that need a started battle, each on its object as its test
/// scene attaches it, on the battle fixture.</summary>
public class BattleDevScriptTests
{
	/// <summary>
	/// Presses and releases one key over two frames: the key goes into KeysDown before the first
	/// Frame and into KeysUp before the second, so the press and the release land in separate
	/// frames.
	/// </summary>
	static void Key(KeyCode key)
	{
		Host.KeysDown.Add(key);
		Host.Frame();
		Host.KeysUp.Add(key);
		Host.Frame();
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		// Allows 0.01 units of error, because shot positions come from float motion over a second
		// of game time; on failure the message shows both vectors.
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
	}

	[Fact]
	public void MisslAtkTestClickFiresItsOffensiveBuildingAtTheTarget()
	{
		BattleFixture.Start(commandCentres: 1); // placed, so no tile lies under the silo's shot
		// Two taps on the same tile: the first previews the command centre and the second places
		// it, which with one allowed centre begins the battle.
		BattleFixture.Tap(new Vector3(0, 0, 100));
		BattleFixture.Tap(new Vector3(0, 0, 100));
		Host.Frames(2);
		GameObject silo = GameObject.Find("MissileSilo_b(Clone)");
		Transform target = GameObject.FindGameObjectsWithTag("AIBuilding")[0].transform;
		MisslAtkTest test = new GameObject("MisslAtkTest").AddComponent<MisslAtkTest>();
		test.target = target;
		test.offensiveBuilding = silo.transform;

		Scene.Click(Vector2.zero);
		Host.Frames(2);
		GameObject shot = GameObject.FindGameObjectWithTag("FriendlyWeapon");
		Assert.NotNull(shot.GetComponent<_wep_oneshot_straight>());
		// The expected path starts at the silo's spawnpoint_01 and aims 50 units below the target;
		// after one second the shot lies 200 units along that line.
		Vector3 from = silo.transform.Find("spawnpoint_01").position, aim = target.position - new Vector3(0, 50, 0);
		Assert.True(silo.GetComponent<_bld_offensive>().IsBldOnCoolDown());
		Host.Run(1);
		Near(from + (aim - from).normalized * 200, shot.transform.position);
	}

	[Fact]
	public void WepTestManagerClickFiresTheWeaponFromTheLaunchPointAtTheTargetModel()
	{
		BattleFixture.Start();
		GameObject origin = Scene.Make("originModel");
		Transform spawn = Scene.Make("spawnpoint", origin.transform).transform;
		spawn.position = new Vector3(0, 500, 0);
		Transform target = Scene.Make("targetModel").transform;
		target.position = new Vector3(0, 500, 400);
		wepTestManager test = new GameObject("wepTestManager").AddComponent<wepTestManager>();
		test.originModel = origin.transform;
		test.targetModel = target;
		test.aWeapon = BattleFixture.Weapon;

		// The spawnpoint is at (0,500,0) and the target at (0,500,400), so one second at the silo
		// test's 200 units per second puts the shot at (0,500,200), halfway. Unlike the silo test,
		// the shot exists right after the click with no extra frames.
		Scene.Click(Vector2.zero);
		GameObject shot = GameObject.FindGameObjectWithTag("FriendlyWeapon");
		Assert.NotNull(shot.GetComponent<_wep_oneshot_straight>());
		Host.Run(1);
		Assert.Equal(new Vector3(0, 500, 200), shot.transform.position);
	}

	[Fact]
	public void TransportTestClickLaunchesATransportFromPickModelTowardTheDropOff()
	{
		BattleFixture.Start();
		GameObject pick = Scene.Make("pickModel", null, typeof(BoxCollider));
		pick.transform.position = new Vector3(0, 0, 100);
		transportTest test = new GameObject("transportTest").AddComponent<transportTest>();
		test.pickModel = pick.transform;
		test.dropoffModel = Scene.Make("dropoffModel").transform;
		test.aiSpawnPoint = GameObject.Find("AI_spawnpoint").transform;
		test.friendlySpawnPoint = GameObject.Find("friendly_spawnpoint").transform;

		// The transport appears at (0,250,600), which is 250 above the pick model at (0,0,100) and
		// 500 beyond it on z. After 5.1 s it hovers at (0,250,100), right above the pick model,
		// and the pick model is tagged InTransit.
		Scene.Click(Vector2.zero);
		GameObject transport = GameObject.FindGameObjectWithTag("FriendlyAirForce");
		Assert.Equal(new Vector3(0, 250, 600), transport.transform.position);
		Host.Run(5.1f);
		Assert.Equal(new Vector3(0, 250, 100), transport.transform.position);
		Assert.Equal("InTransit", pick.tag);
	}

	[Fact]
	public void ScriptabletestKeysSetUpBuildLaunchShowAndHideTilesAndTrackTheAiBay()
	{
		BattleFixture.Start(level: -2, commandCentres: 1);
		BattleFixture.Tap(new Vector3(0, 0, 100));
		BattleFixture.Tap(new Vector3(0, 0, 100));
		Host.Frame();
		// Registers Scout and Assult under the paths the script loads; the later checks show Scout
		// spawning as the friendly mech and Assult as the AI mech.
		Host.AddResource("Units/Mech/Eye", BattleFixture.Mechs["Scout"]);
		Host.AddResource("Units/Mech/Ranger", BattleFixture.Mechs["Assult"]);
		new GameObject("scriptabletest").AddComponent<scriptabletest>();
		Host.Frames(2);

		// Console output is captured only around the C press and restored in finally, so a failing
		// press cannot leave later output going into the log.
		var log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try { Key(KeyCode.C); }
		finally { Console.SetOut(console); }
		Assert.Contains("Mech Test has Inited", log.ToString());
		// Besides logging, C disables the AI behaviour, so the AI stays idle for the rest of the
		// test.
		Assert.False(BattleFixture.Ctrl.GetComponent<_ai_behavior>().enabled);
		Host.Run(2.1f);
		GameObject aiMech = GameObject.Find("Assult_r(Clone)");
		Assert.Equal("AIMech", aiMech.tag);

		Key(KeyCode.L);
		Host.Run(2.1f);
		Assert.Equal("FriendlyMech", GameObject.Find("Scout_b(Clone)").tag);
		// L spawns the friendly Scout and leaves exactly one AI mech, the Assult.
		Assert.Single(GameObject.FindGameObjectsWithTag("AIMech"), m => m.name == "Assult_r(Clone)");

		// Covers every friendly buildable position with a FriendlyBuilding. While they stand, P
		// launches no AI transport; once they are destroyed, the second P launches one.
		var taken = BattleFixture.Data.getFriendlyBuildablePos().Select(p =>
			{ var b = new GameObject("taken") { tag = "FriendlyBuilding" }; b.transform.position = p; return b; }).ToList();
		Key(KeyCode.T);
		Key(KeyCode.P);
		Assert.Null(GameObject.FindGameObjectWithTag("AIAirForce"));
		taken.ForEach(UnityEngine.Object.Destroy);
		Key(KeyCode.P);
		GameObject transport = GameObject.FindGameObjectWithTag("AIAirForce");
		// The AI transport starts 250 above the AI mech and 500 back on z, and the mech's status
		// becomes InTransit.
		Assert.Equal(aiMech.transform.position + new Vector3(0, 250, -500), transport.transform.position);
		Assert.Equal(MechStatus.InTransit, aiMech.GetComponent<_mech_behavior>().MECHSTATUS);

		// Z shows the buildable tiles: six of the seven, because the command centre stands on
		// (0,0,100). V then hides them all.
		Key(KeyCode.Z);
		Vector3[] tiles = GameObject.FindGameObjectsWithTag("BuildableTile").Select(t => t.transform.position).ToArray();
		Assert.Equal(6, tiles.Length);
		Assert.DoesNotContain(new Vector3(0, 0, 100), tiles);
		Key(KeyCode.V);
		Assert.Empty(GameObject.FindGameObjectsWithTag("BuildableTile"));

		// H turns on the AI camera at x 1750, z -100, keeping its height. The second T press here
		// leaves two AI transports in the scene.
		Key(KeyCode.H);
		Camera ai = BattleFixture.Cam("AI_Camera");
		Assert.True(ai.enabled);
		Assert.Equal(new Vector3(1750, ai.transform.position.y, -100), ai.transform.position);
		Key(KeyCode.T);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("AIAirForce").Length);
	}
}
