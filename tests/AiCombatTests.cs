/*
 * Drives whole battles through the fixture and the engine host to check the AI's timed decisions,
 * its spending, building and raids, the turret and mech fights, the economy buildings and how a
 * battle ends. Each test starts a battle with Battle, then moves game time on with Host.Run,
 * Host.Frame or Until, and reads results from named clones, the AI's resource counters and message
 * texts. The AI's choices come from Random.Range, so Rolls sets a seed right before the run that
 * reaches the next decision. With the easy period of 7 seconds, runs of 2.1, 4.8 and then 0.2
 * seconds straddle the first decision; a later one falls at 14.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static MissionDifficulty;

public class AiCombatTests
{
	static _battleCtrl_mk2 Ctrl { get { return BattleFixture.Ctrl; } }
	/// <summary>
	/// Searches through FindObjectsOfType, so only objects active in the hierarchy count; clones
	/// carry the (Clone) suffix, so names such as "shell(Clone)" count live instances.
	/// </summary>
	static GameObject[] Named(string name) { return Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.name == name).Select(t => t.gameObject).ToArray(); }
	/// <summary>
	/// Single throws on zero or several matches, so One also asserts that exactly one such object
	/// exists.
	/// </summary>
	static GameObject One(string name) { return Named(name).Single(); }
	static string Msg { get { return BattleFixture.Text("txt_ingameMsg").text; } }
	/// <summary>
	/// Reads a private instance field of the AI component by name through reflection; a renamed
	/// field makes GetField return null and the call fail at run time.
	/// </summary>
	static ResourceCounter Ai(string counter)
	{
		return (ResourceCounter)typeof(_ai_behavior).GetField(counter, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Ctrl.GetComponent<_ai_behavior>());
	}
	/// <summary>
	/// Picks the single component of type T standing exactly at the given world position, and
	/// throws if none or several do.
	/// </summary>
	static T Bay<T>(Vector3 at) where T : Component { return GameObject.FindObjectsOfType(typeof(T)).Cast<T>().Single(c => c.transform.position == at); }
	static readonly Vector3 AiBay = new Vector3(2000, 0, -100), FriendlyBay = new Vector3(100, 0, 100), Centre = new Vector3(0, 0, 100);

	/// <summary>The battle in progress with one friendly command centre at (0,0,100).</summary>
	static _ai_behavior Battle(MissionDifficulty difficulty = Easy)
	{
		BattleFixture.Start(difficulty: difficulty, commandCentres: 1);
		BattleFixture.Tap(Centre);
		BattleFixture.Tap(Centre);
		Host.Frame();
		Assert.Equal(GameStatus.InProgress, Ctrl.getGameStatus());
		return Ctrl.GetComponent<_ai_behavior>();
	}

	/// <summary>Seeds the engine's random numbers so the next draws Random.Range(0, max) fall in the
	/// given bands: triples of max, lowest, highest.</summary>
	static void Rolls(params int[] bands)
	{
		// Tries seeds 0, 1, 2 and so on, and never stops if no seed fits every band; each band is
		// checked only while the earlier ones fit.
		for (int seed = 0; ; seed++)
		{
			Random.seed = seed;
			bool fits = true;
			for (int i = 0; i < bands.Length && fits; i += 3)
			{
				// Integer Range excludes its maximum, so a max of 101 gives 0 to 100 and a max of
				// 1 always gives 0.
				int r = Random.Range(0, bands[i]);
				fits = r >= bands[i + 1] && r <= bands[i + 2];
			}
			// Seeding again rewinds the generator that the trial draws advanced, so the AI's next
			// draws repeat them; any other draw made first would shift them. Example: the band
			// 101, 0, 40 needs the first Range(0, 101) to give at most 40.
			if (fits) { Random.seed = seed; return; }
		}
	}
	// The AI's draws: a decision, then for a build what to build, for an attack how.
	static readonly int[] BuildMech = { 101, 0, 75, 101, 61, 100, 101, 1, 100, 1, 0, 0, 1, 0, 0 };
	/// <summary>
	/// Both start with the decision band, 0 to 75 for a build and 76 to 100 for an attack; in
	/// MechRaid 51 to 100 picks a raid over the missile's 0 to 50, and its last draw, from 0 to 5,
	/// is held at 0.
	/// </summary>
	static readonly int[] MechRaid = { 101, 76, 100, 101, 51, 100, 6, 0, 0 };

	/// <summary>A shell of the fixture's weapon fired by a side right at the object.</summary>
	static void Shoot(GameObject target, Side side, int damage)
	{
		// Changes the shared fixture weapon, so this damage stays for later shots in the same
		// test.
		BattleFixture.Weapon.int_wepdamage = damage;
		GameObject shell = Object.Instantiate(BattleFixture.Weapon.gbj_wepmodel) as GameObject;
		shell.transform.position = target.transform.position + new Vector3(0, 30, 0);
		new _assignWeaponBehavior().AssignWeaponBehavior(shell, BattleFixture.Weapon, null, side, null, target.transform.position);
		// Waits until the shell is gone, at most one second, then runs one more frame before the
		// caller's checks.
		Until(() => !shell, 1);
		Host.Frame();
	}

	/// <summary>Runs frames until the condition holds, at most the given seconds.</summary>
	static void Until(System.Func<bool> done, float seconds)
	{
		// The deadline is in game time; the condition is checked before each frame, so one that
		// already holds runs no frame.
		float end = Time.time + seconds;
		while (!done())
		{
			Assert.True(Time.time < end, "timed out");
			Host.Frame();
		}
	}

	/// <summary>
	/// The mech held in MECH by the bay at that exact position; MECH is null once the mech is lost
	/// with its transport.
	/// </summary>
	static _mech_behavior MechIn(Vector3 bay) { return Bay<_bld_Mechbay>(bay).MECH.GetComponent<_mech_behavior>(); }

	[Theory]
	[InlineData(Easy, 7)]
	[InlineData(Medium, 6)]
	[InlineData(Hard, 6)]
	public void TheAiDecidesOncePerPeriodOfItsDifficulty(MissionDifficulty difficulty, float period)
	{
		Battle(difficulty);
		Rolls(101, 0, 40, 101, 0, 40, 101, 71, 80); // build, a building, a generator
		// For Easy, 6.9 seconds show no construction yard and 7.1 show exactly one, so the
		// decision falls between them; Medium and Hard use 5.9 and 6.1.
		Host.Run(period - 0.1f);
		Assert.Empty(Named("pfb_constructionyard(Clone)"));
		Host.Run(0.2f);
		Assert.Single(Named("pfb_constructionyard(Clone)"));
	}

	[Fact]
	public void TheTurretMovesOnToTheNextMechInItsRangeAndFallsOnce()
	{
		Battle();
		new BuildingPlacement().placeBuilding(BattleFixture.Buildings["MechBay"], Vector3.zero, Side.Player, false, false);
		Host.Frames(2);
		new _mechPlacement().initPlacement(BattleFixture.Mechs["Scout"], Bay<_bld_Mechbay>(Vector3.zero).transform, Side.Player);
		Host.Run(2.1f);
		// first is the friendly bay's starting mech and second the one just built at the origin
		// bay; both are put beside the AI turret at x 2000.
		_mech_behavior first = MechIn(FriendlyBay), second = MechIn(Vector3.zero);
		first.transform.position = new Vector3(2000, 0, 200);
		second.transform.position = new Vector3(2080, 0, 180);
		Host.Run(0.5f);
		first.transform.position = new Vector3(2000, 0, 250); // out of the turret's range of 120
		// second must die within 15 seconds while first, moved out of range, lives on: the turret
		// only keeps firing at mechs still in range.
		Until(() => !second, 15);
		Assert.True(first);

		_bldBehavior turret = One("Turret_r(Clone)").GetComponent<_bldBehavior>();
		turret.ApplyDamage(1000); // two shots land in one frame
		turret.ApplyDamage(1000);
		Host.Frame();
		Assert.Equal(2, Named("exp_large(Clone)").Length); // the second mech's and the turret's
	}

	[Fact]
	public void TheAiPaysForABuildingAndItRisesOnAFreeBuildableSpot()
	{
		Battle();
		int[] powerPlant = { 101, 0, 75, 101, 0, 60, 101, 51, 90, 2, 1, 1, 3, 0, 0 }; // build a building: the power plant, first free spot
		var taken = new List<GameObject>();
		// Every spot the AI may build on is filled by an empty object tagged AIBuilding, so the
		// first decision finds no free spot.
		foreach (Vector3 spot in BattleFixture.Data.getAIBuildablePos())
		{
			GameObject building = Scene.Make("taken");
			building.tag = "AIBuilding";
			building.transform.position = spot;
			taken.Add(building);
		}
		Rolls(powerPlant);
		Host.Run(6.9f);
		int material = Ai("AIMaterial").getResources();
		Host.Run(0.2f);
		Assert.Equal(material, Ai("AIMaterial").getResources()); // the island is full: nothing is paid
		Assert.Empty(Named("pfb_constructionyard(Clone)"));

		taken.ForEach(Object.Destroy);
		Rolls(powerPlant);
		// The clock stands at 7.1, so 6.8 and then 0.2 seconds straddle the next decision at 14.
		Host.Run(6.8f);
		material = Ai("AIMaterial").getResources();
		Host.Run(0.2f);
		// The construction yard costs 100 material and appears at (1900, 0, 100), the first free
		// spot.
		Assert.Equal(material - 100, Ai("AIMaterial").getResources());
		GameObject yard = One("pfb_constructionyard(Clone)");
		Assert.Equal(new Vector3(1900, 0, 100), yard.transform.position);
		Assert.Equal("AIBuilding", yard.tag);

		// 1.1 seconds later the yard is replaced at the same spot by the power plant, which
		// carries _bld_E_Amount.
		Host.Run(1.1f);
		Assert.Empty(Named("pfb_constructionyard(Clone)"));
		GameObject plant = One("PowerPlant_r(Clone)");
		Assert.Equal(new Vector3(1900, 0, 100), plant.transform.position);
		Assert.Equal("AIBuilding", plant.tag);
		Assert.NotNull(plant.GetComponent<_bld_E_Amount>());
	}

	[Fact]
	public void TheAiPaysForAMechAndItIsBuiltInItsFreeBay()
	{
		Battle();
		Host.Run(2.1f); // each bay's starting mech is ready
		_bld_Mechbay bay = Bay<_bld_Mechbay>(AiBay);
		Rolls(BuildMech);
		Host.Run(4.8f);
		int material = Ai("AIMaterial").getResources();
		Host.Run(0.2f);
		Assert.Equal(material, Ai("AIMaterial").getResources()); // the bay holds its mech: nothing is paid
		Assert.Empty(Named("pfb_mechbuilding(Clone)"));

		// Killing the bay's mech frees the bay, so the same rolls, from 7.1 to 14.1 seconds, now
		// lead to a purchase of 100 material.
		bay.MECH.GetComponent<_mech_behavior>().killMech();
		Rolls(BuildMech);
		Host.Run(6.8f);
		Assert.True(bay.CanThisBuildMech);
		material = Ai("AIMaterial").getResources();
		Host.Run(0.2f);
		Assert.Equal(material - 100, Ai("AIMaterial").getResources());
		Assert.Equal(AiBay, One("pfb_mechbuilding(Clone)").transform.position);
		Assert.False(bay.CanThisBuildMech);

		Host.Run(2.1f);
		Assert.Empty(Named("pfb_mechbuilding(Clone)"));
		GameObject mech = bay.MECH.gameObject;
		Assert.Equal("Scout_r(Clone)", mech.name);
		Assert.Equal(bay.getSpawnPoint().position, mech.transform.position);
		Assert.Equal("AIMech", mech.tag);
		Assert.Equal(MechStatus.Idling, mech.GetComponent<_mech_behavior>().MECHSTATUS);
		Assert.True(bay.CanThisBuildLaunch && bay.IsMechInBase);
	}

	[Fact]
	public void TheAiFiresAMissileFromAnIdleSiloAtTheCommandCentre()
	{
		Battle();
		Rolls(101, 76, 100, 101, 0, 50, 101, 0, 10); // attack, by missile, at a command centre
		Host.Run(6.9f);
		int energy = Ai("AIEnergy").getResources();
		Host.Run(0.2f);
		// The missile costs 100 energy and leaves the silo on cooldown.
		Assert.Equal(energy - 100, Ai("AIEnergy").getResources());
		Assert.Equal("Enemy Missiles Incoming!!", Msg);
		Assert.True(One("MissileSilo_r(Clone)").GetComponent<_bld_offensive>().IsBldOnCoolDown());
		GameObject shell = One("shell(Clone)");
		Assert.Equal("AIWeapon", shell.tag);
		// The shell must point within one degree of a spot 50 units below the centre's position.
		Vector3 aim = Centre + new Vector3(0, -50, 0) - shell.transform.position;
		Assert.True(Vector3.Angle(shell.transform.forward, aim) < 1);
	}

	[Fact]
	public void TheAiRaidsWithItsMechsAndTheInvasionEndsWhenTheyAreLost()
	{
		Battle();
		Host.Run(2.1f);
		_bld_Mechbay bay = Bay<_bld_Mechbay>(AiBay);
		Rolls(MechRaid);
		Host.Run(4.8f);
		int energy = Ai("AIEnergy").getResources();
		Host.Run(0.2f);
		// The raid costs 200 energy and sends the bay's mech off in transit on a transport tagged
		// AIAirForce.
		Assert.Equal(energy - 200, Ai("AIEnergy").getResources());
		Assert.Equal("Enemy Mechs Incoming!!", Msg);
		Assert.True(Ctrl.isPlayerUnderAttack);
		Assert.Equal(MechStatus.InTransit, bay.MECH.GetComponent<_mech_behavior>().MECHSTATUS);
		Assert.False(bay.IsMechInBase);
		GameObject transport = One("pfb_transport_a(Clone)");
		Assert.Equal("AIAirForce", transport.tag);

		// A player shot of 8000 destroys the transport; its mech is lost with it, the bay's MECH
		// is cleared and the invasion ends.
		Shoot(transport, Side.Player, 8000);
		Assert.Empty(Named("pfb_transport_a(Clone)"));
		Assert.Null(bay.MECH);
		Assert.False(Ctrl.isPlayerUnderAttack);
		Assert.Equal("Enemy invasion has ended.", Msg);
	}

	[Fact]
	public void EconomyBuildingsRaiseTheirSidesIncomeAndCapWhileTheyStand()
	{
		Battle();
		Assert.Equal(30, Ai("AIMaterial").getAddAount()); // the AI's mine adds 10
		string[] names = { "Mine", "PowerPlant", "Warehouse", "Battery" };
		// Two player buildings of each kind: i from 0 to 3 stand at x = -100 and 4 to 7 at x =
		// -200, with z = -100, 0, 100 and 200 in turn.
		for (int i = 0; i < 8; i++)
			new BuildingPlacement().placeBuilding(BattleFixture.Buildings[names[i % 4]], new Vector3(-100 * (1 + i / 4), 0, 100 * (i % 4) - 100), Side.Player, false, false);
		Host.Frames(3);
		Assert.Equal("500/2000", BattleFixture.Text("txt_MaterialAmount").text);
		Assert.Equal("300/2000", BattleFixture.Text("txt_EnergyAmount").text);
		Host.Run(3.1f);
		Assert.Equal("540/2000", BattleFixture.Text("txt_MaterialAmount").text);
		Assert.Equal("340/2000", BattleFixture.Text("txt_EnergyAmount").text);

		// One player building of each kind (the _b clones) and the AI's mine (Mine_r) take two
		// hits of 1000 in the same frame.
		foreach (string name in names.Select(n => n + "_b(Clone)").Append("Mine_r(Clone)"))
		{
			_bldBehavior building = Named(name)[0].GetComponent<_bldBehavior>();
			building.ApplyDamage(1000); // two shots land in one frame
			building.ApplyDamage(1000);
		}
		Host.Frame();
		// One mine and one power plant fewer cut each gain over 3.1 seconds from 40 to 30, the 10
		// a mine adds; one warehouse and one battery fewer lower both caps from 2000 to 1500.
		Assert.Equal(20, Ai("AIMaterial").getAddAount());
		Assert.Equal("540/1500", BattleFixture.Text("txt_MaterialAmount").text);
		Host.Run(3.1f);
		Assert.Equal("570/1500", BattleFixture.Text("txt_MaterialAmount").text);
		Assert.Equal("370/1500", BattleFixture.Text("txt_EnergyAmount").text);
	}

	[Fact]
	public void TheTurretTurnsToAndShootsAMechInItsRangeUntilItIsDestroyed()
	{
		Battle();
		Host.Run(2.1f);
		_mech_behavior mech = MechIn(FriendlyBay);
		// The turret's turning part is the object named rotation; its local rotation is saved to
		// show that it turns.
		Transform bone = One("rotation").transform;
		Quaternion aim = bone.localRotation;
		mech.transform.position = new Vector3(2000, 0, 200);
		Host.Run(0.5f);
		Assert.NotEqual(aim, bone.localRotation);
		Assert.Equal("AIWeapon", One("shell(Clone)").tag);

		Until(() => !mech, 15); // a hit of 20 at a time takes the mech's 100 health
		Assert.NotNull(One("exp_large(Clone)").GetComponent<autokill>());
		Assert.True(Bay<_bld_Mechbay>(FriendlyBay).CanThisBuildMech);
	}

	[Fact]
	public void DestroyedAiCommandCentresExplodeAndTheLastOneWinsTheBattle()
	{
		Battle();
		GameObject[] centres = Named("CommandCenter_r(Clone)");
		// The first AI centre survives 150 damage and falls after 50 more; Assert.False relies on
		// a destroyed Object converting to false.
		Shoot(centres[0], Side.Player, 150);
		Assert.True(centres[0]);
		Shoot(centres[0], Side.Player, 50);
		Assert.False(centres[0]);
		Assert.NotNull(One("exp_large(Clone)").GetComponent<autokill>());
		Assert.Equal("An enemy building is destroyed", Msg);
		Assert.Equal(GameStatus.InProgress, Ctrl.getGameStatus());

		Shoot(centres[1], Side.Player, 200);
		Host.Frame(); // the check finds no AI centre left, the next step ends the battle
		Assert.Equal(GameStatus.Pause, Ctrl.getGameStatus());
		Assert.NotNull(GameObject.Find("missionresultboard(Clone)"));
	}

	[Fact]
	public void AMechAtHomeDefendsAgainstAnEnemyMechAndThenReturnsToItsPost()
	{
		Battle();
		Host.Run(2.1f);
		_mech_behavior mech = MechIn(AiBay), enemy = MechIn(FriendlyBay);
		Vector3 home = mech.transform.position;
		// The enemy stands 80 units in front of the AI mech's home, near enough that within 0.2
		// seconds the mech defends and its bay cannot launch.
		enemy.transform.position = home + new Vector3(0, 0, -80);
		Host.Run(0.2f);
		Assert.Equal(MechStatus.Defending, mech.MECHSTATUS);
		Assert.False(Bay<_bld_Mechbay>(AiBay).CanThisBuildLaunch);
		Assert.Contains(Named("shell(Clone)"), s => s.tag == "AIWeapon");

		// An AI shot of 1000 destroys the enemy; the defender goes back to idle at exactly its
		// home position.
		Shoot(enemy.gameObject, Side.AI, 1000);
		Assert.False(enemy);
		Assert.Equal(MechStatus.Idling, mech.MECHSTATUS);
		Assert.Equal(home, mech.transform.position);
		Assert.True(Bay<_bld_Mechbay>(AiBay).CanThisBuildLaunch);
	}

	[Fact]
	public void ARaidingMechAttacksTheNearestBuildingAndIsCarriedHomeWhenNoneIsLeft()
	{
		Battle();
		Host.Run(2.1f);
		_bld_Mechbay bay = Bay<_bld_Mechbay>(AiBay);
		_mech_behavior mech = MechIn(AiBay);
		// Sets the shared fixture weapon's damage to 100 for the rest of this test.
		BattleFixture.Weapon.int_wepdamage = 100;
		Rolls(101, 76, 100, 101, 51, 100, 6, 3, 3); // a raid dropped at (0,0,-100), by the friendly silo
		// Up to 30 seconds covers the decision at 7 seconds and the trip to the drop point.
		Until(() => mech.MECHSTATUS == MechStatus.Attacking, 30);
		Assert.Equal(new Vector2(0, -100), new Vector2(mech.transform.position.x, mech.transform.position.z));
		Host.Frame();
		GameObject silo = One("MissileSilo_b(Clone)");
		Vector3 toSilo = silo.transform.position - mech.transform.position;
		Assert.True(Vector3.Angle(mech.transform.forward, new Vector3(toSilo.x, 0, toSilo.z)) < 1);

		// The silo must fall within 10 seconds and the invasion end within 15; a transport then
		// comes and within 20 seconds the mech is back, idle at its spawn point.
		Until(() => !silo, 10);
		Until(() => Msg == "Enemy invasion has ended.", 15);
		Assert.NotNull(One("pfb_transport_a(Clone)"));
		Until(() => bay.IsMechInBase, 20);
		Assert.Equal(MechStatus.Idling, mech.MECHSTATUS);
		Assert.Equal(bay.getSpawnPoint().position, mech.transform.position);
	}

	[Fact]
	public void ADefenderTurnsFromAnEnemyCarriedOffToTheNextAndAMechOrSiloHitTwiceInAFrameDiesOnce()
	{
		Battle();
		Host.Run(2.1f);
		_mech_behavior mech = MechIn(AiBay), first = MechIn(FriendlyBay);
		new _mechPlacement().initPlacement(BattleFixture.Mechs["Scout"], Bay<_bld_Mechbay>(FriendlyBay).transform, Side.Player);
		Host.Run(2.1f);
		_mech_behavior second = MechIn(FriendlyBay);
		// Two friendly mechs at 80 and 60 units in front of the AI mech; the nearer is then marked
		// InTransit, and the defender must keep defending against the other.
		first.transform.position = mech.transform.position + new Vector3(0, 0, -80);
		second.transform.position = mech.transform.position + new Vector3(0, 0, -60);
		Host.Frame();
		second.MECHSTATUS = MechStatus.InTransit; // the nearest is carried off, the other stays
		Host.Frame();
		Assert.Equal(MechStatus.Defending, mech.MECHSTATUS);

		_bldBehavior silo = One("MissileSilo_r(Clone)").GetComponent<_bldBehavior>();
		first.ApplyDamage(100); // two shots land in one frame on each
		first.ApplyDamage(100);
		silo.ApplyDamage(1000);
		silo.ApplyDamage(1000);
		Host.Frame();
		// One explosion for the mech and one for the silo: a second hit in the same frame starts
		// no second death.
		Assert.Equal(2, Named("exp_large(Clone)").Length);
	}

	[Fact]
	public void AHomingOrArcingShellTouchingTwoEnemiesInOneStepHitsOnce()
	{
		Battle();
		Host.Run(2.1f);
		Transform mech = MechIn(AiBay).transform; // it stands inside its bay
		BattleFixture.Weapon.WeaponImpactModelKillTime = 1;
		// Each kind of shell starts at the mech's position, touching both the mech and its bay,
		// yet must leave exactly one impact.
		foreach (WeaponBehaviorType kind in new[] { WeaponBehaviorType.Tracking, WeaponBehaviorType.OneShot_curve })
		{
			BattleFixture.Weapon.thisweaponbehavior = kind;
			GameObject shell = Object.Instantiate(BattleFixture.Weapon.gbj_wepmodel, mech.position, Quaternion.identity) as GameObject;
			new _assignWeaponBehavior().AssignWeaponBehavior(shell, BattleFixture.Weapon, mech, Side.Player, null, mech.position);
			Host.Frame();
			Assert.Single(Named("impact(Clone)"));
			Object.Destroy(One("impact(Clone)"));
		}
		BattleFixture.Weapon.thisweaponbehavior = WeaponBehaviorType.Tracking;
		// A tracking shell 500 units up takes two deadly hits in one step and still leaves exactly
		// one impact.
		GameObject shot = Object.Instantiate(BattleFixture.Weapon.gbj_wepmodel, new Vector3(0, 500, 0), Quaternion.identity) as GameObject;
		new _assignWeaponBehavior().AssignWeaponBehavior(shot, BattleFixture.Weapon, mech, Side.Player, null, mech.position);
		shot.GetComponent<_wepbehavior>().DeductHealth(100000); // two interceptions in one step
		shot.GetComponent<_wepbehavior>().DeductHealth(100000);
		Host.Frame();
		Assert.Single(Named("impact(Clone)"));
	}
}
