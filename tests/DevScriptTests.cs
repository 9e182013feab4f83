/*
 * Drives the developer's test scripts and the plain helper classes through the test host. Each
 * test resets the host and builds the few objects a script reads. It then attaches the script with
 * its fields set, advances frames or simulated time, and checks positions, GUI objects or console
 * lines. Helper classes that are not components run from an Owner's Update, so they are called
 * once per frame as they would be in a scene. Debug.Log output is read back by swapping
 * Console.Out for a buffer while an action runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The developer's test scripts and the helper classes that no scene script creates.</summary>
public class DevScriptTests
{
	/// <summary>Calls its owner's job each frame, as the script that would hold the helper class does.</summary>
	class Owner : MonoBehaviour
	{
		/// <summary>
		/// Starts as a no-op, so an Owner ticks harmlessly until a test gives it a job.
		/// </summary>
		public Action tick = () => { };
		void Update() { tick(); }
	}

	/// <summary>
	/// Makes a named object with any listed component types, puts it at the given world position
	/// and returns its transform.
	/// </summary>
	static Transform At(string name, float x, float y, float z, params Type[] components)
	{
		Transform t = Scene.Make(name, null, components).transform;
		t.position = new Vector3(x, y, z);
		return t;
	}

	/// <summary>
	/// Creates a fresh object named after the script type and adds the script. The setter runs
	/// straight after AddComponent, so the fields are in place before the next frame runs the
	/// script.
	/// </summary>
	static T Attach<T>(Action<T> set = null) where T : Component
	{
		T script = new GameObject(typeof(T).Name).AddComponent<T>();
		set?.Invoke(script);
		return script;
	}

	/// <summary>The lines Debug.Log wrote to the console while the action ran.</summary>
	static List<string> Logged(Action run)
	{
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		// The finally restores the previous writer even if the action throws, so later output does
		// not land in this buffer.
		try { run(); }
		finally { Console.SetOut(console); }
		// Splits on newlines, drops any trailing carriage return and skips empty lines, leaving
		// one entry per logged message.
		return log.ToString().Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l != "").ToList();
	}

	/// <summary>
	/// Returns null instead of throwing when no active object has that name.
	/// </summary>
	static Transform Found(string name) { GameObject go = GameObject.Find(name); return go ? go.transform : null; }

	[Fact]
	public void DsFliesTheMissileCloneOnAnArcOverFiveSeconds()
	{
		Host.Reset();
		Transform origin = At("origin", 0, 0, 0), target = At("target", 10, 0, 0);
		Transform missile = Scene.Prefab("Missile").transform;
		Attach<ds>(s => { s.origin = origin; s.target = target; s.missile = missile; });
		// The first frame lets ds make its clone, which starts at the origin.
		Host.Frame();
		Transform clone = Found("Missile(Clone)");
		Assert.Equal(origin.position, clone.position);

		// After the click the flight starts. Origin and target are 10 apart on x, so half of the
		// five seconds, 2.5 s, puts the clone near x = 5 at the top of the arc.
		Scene.Click(new Vector2(480, 320));
		Host.Run(2.5f);
		Assert.InRange(clone.position.x, 4.9f, 5.1f);
		Assert.True(clone.position.y > 4f, "half way the missile is at the top of the arc");
		Assert.True(Vector3.Angle(clone.forward, Vector3.right) < 5f, "it faces along its path");
		// 2.5 + 3 = 5.5 s is past the five-second flight, so the clone rests on the target.
		Host.Run(3f);
		Assert.True(Vector3.Distance(clone.position, target.position) < 0.01f);
	}

	[Fact]
	public void TestScriptSpawnsTheMechWhereTheClickHitsAndSteersItToTheTarget()
	{
		Host.Reset();
		Transform cam = At("Main Camera", 0, 20, 0, typeof(Camera));
		cam.tag = "MainCamera";
		cam.rotation = Quaternion.Euler(90, 0, 0);
		// A 200 by 200 ground, one unit thick and centred at the origin, so its top face is at y =
		// 0.5 under the camera looking straight down.
		At("ground", 0, 0, 0, typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(200, 1, 200);
		// 107 degrees to the right of the spawned mech's heading.
		Transform target = At("target", 38, 0.5f, -12);
		GameObject mech = Scene.Prefab("Mech");
		Attach<testScript>(s => { s.mech = mech.transform; s.target = target; });

		Scene.Click(new Vector2(480, 320));
		Transform clone = Found("Mech(Clone)");
		// The clone spawns on that top face, where the click ray hits the ground.
		Assert.True(Vector3.Distance(clone.position, new Vector3(0, 0.5f, 0)) < 0.5f);
		Host.Run(5f);
		// After five seconds the mech is expected to have turned and stopped between 9.7 and 10
		// units short of the target, facing it.
		Assert.InRange(Vector3.Distance(clone.position, target.position), 9.7f, 10f);
		Assert.True(Vector3.Angle(clone.forward, target.position - clone.position) < 0.5f);
	}

	[Fact]
	public void DistanceTestLogsTheNearestTargetWithin1000()
	{
		Host.Reset();
		// near is 200 away and far is 500; out is more than 2000 away, beyond the 1000 limit, so
		// only near is logged.
		var targets = new List<Transform> { At("far", 500, 0, 0), At("near", 0, 0, -200), At("out", 5, 2000, 0) };
		Attach<distancetest>(s => { s.origin = At("origin", 0, 0, 0); s.targetlist = targets; });
		Assert.Equal(new[] { "near" }, Logged(() => Scene.Click(Vector2.zero)));
	}

	[Fact]
	public void HptestLogsTheMechInfoHardpointsAndTheModelsWeaponHardpoints()
	{
		Host.Reset();
		MechInfo info = ScriptableObject.CreateInstance<MechInfo>();
		// Two names from the MechInfo, which are logged first with the from mechifo prefix.
		info.MechHPName = new List<string> { "wep_hp_L", "wep_hp_R" };
		GameObject model = Scene.Make("mech_model");
		Transform body = Scene.Make("body", model.transform).transform;
		Scene.Make("wep_hp_1", body);
		Scene.Make("arm", body);
		// wep_hp_2 sits one level deeper, under arm, so hardpoints are found at any depth; body
		// and arm themselves are not logged.
		Scene.Make("wep_hp_2", body.Find("arm"));
		model.AddComponent<hptest>().AMechInfo = info;

		Assert.Equal(new[] { "from mechifo wep_hp_L", "from mechifo wep_hp_R", "from mech wep_hp_1", "from mech wep_hp_2" },
			Logged(Host.Frame));
	}

	[Fact]
	public void BlendingTestPlaysMoveforwardThenEveryFourSecondsARandomMovement()
	{
		Host.Reset();
		string[] moves = { "moveforward", "movebackward", "moveleft", "moveright" };
		Animation anim = Scene.Make("mech", null, typeof(Animation)).animation;
		// One-second clips under the four names the script plays.
		foreach (string m in moves) anim.AddClip(new AnimationClip { length = 1 }, m);
		anim.gameObject.AddComponent<blendingTest>();
		Func<string> playing = () => moves.Single(anim.IsPlaying);

		Host.Frame();
		Assert.Equal("moveforward", playing());
		// Still inside the first four-second period.
		Host.Run(3.9f);
		Assert.Equal("moveforward", playing());
		var picked = new List<string>();
		for (int i = 0; i < 12; i++)
		{
			// Each 4.02 s step crosses one four-second boundary, so each sample sees a fresh
			// random pick; twelve picks are expected to cover all four moves.
			Host.Run(4.02f);
			picked.Add(playing());
		}
		Assert.Equal(moves.OrderBy(m => m), picked.Distinct().OrderBy(m => m));
	}

	[Fact]
	public void LookatTestTurnsOriginAboutItsZAxisTowardTheTarget()
	{
		Host.Reset();
		Transform origin = At("origin", 0, 0, 0), target = At("target", 10, 5, 0);
		Attach<lookatTest>(s => { s.origin = origin; s.lookTarget = target; });
		Host.Run(3f);
		// The turn is by +angle, so it is the origin's -Y axis that settles on the target, within one step (7.2 degrees).
		Assert.True(Vector3.Angle(-origin.up, target.position) < 7.3f);
		Assert.Equal(Vector3.forward, origin.forward);
	}

	[Fact]
	public void MissileZFliesFromAttackerToTargetAfterFire1ThenReturnsUnderTheAttacker()
	{
		Host.Reset();
		Transform attacker = At("attacker", 10, 0, 0), target = At("target", 0, 0, 10);
		Transform missile = Scene.Prefab("Missile").transform;
		Attach<Missile_z>(s => { s.attacker = attacker; s.target = target; s.missile = missile; s.flyTime = 2; });
		Host.Frame();
		Transform clone = Found("Missile(Clone)");

		Host.ButtonsHeld.Add("Fire1");
		// While Fire1 is held, the clone stays at the attacker.
		Host.Frames(10);
		Assert.Equal(attacker.position, clone.position);
		Host.ButtonsHeld.Remove("Fire1");
		Host.Run(1f);
		// Attacker (10, 0, 0) and target (0, 0, 10) both lie 10 from the world origin. At 1 s of
		// the 2 s flight, the clone is midway on the arc, along (1, 0, 1) and still 10 from the
		// origin.
		Assert.True(Vector3.Angle(clone.position, new Vector3(1, 0, 1)) < 2f, "half way along the arc about the world origin");
		Assert.InRange(clone.position.magnitude, 9.9f, 10.1f);
		// 1 + 1.1 = 2.1 s passes the flight time, after which the clone is parented back under the
		// attacker, at its position.
		Host.Run(1.1f);
		Assert.Equal(attacker, clone.parent);
		Assert.Equal(attacker.position, clone.position);
	}

	[Fact]
	public void CollisionbldLogsHitAtEachFirstContact()
	{
		Host.Reset();
		At("building", 0, 0, 0, typeof(BoxCollider), typeof(collisionbld));
		// The Rigidbody on the mover lets the physics step report its contacts with the building.
		Transform mover = At("mover", 5, 0, 0, typeof(BoxCollider), typeof(Rigidbody));
		List<string> log = Logged(() =>
		{
			Host.Frame();
			// The mover goes into overlap and is held there for three frames, then out, then in
			// again. Two entries give two hit lines, so staying in contact adds none.
			mover.position = new Vector3(0.5f, 0, 0);
			Host.Frames(3);
			mover.position = new Vector3(5, 0, 0);
			Host.Frame();
			mover.position = new Vector3(-0.5f, 0, 0);
			Host.Frames(3);
		});
		Assert.Equal(new[] { "hit", "hit" }, log);
	}

	[Fact]
	public void EnumtestLogsOneOfTheFourValuesPerClick()
	{
		Host.Reset();
		Attach<enumtest>();
		// Thirty clicks give one line each, enough for all four values to appear.
		List<string> log = Logged(() => { for (int i = 0; i < 30; i++) Scene.Click(Vector2.zero); });
		Assert.Equal(30, log.Count);
		Assert.Equal(new[] { "a", "b", "c", "d" }, log.Distinct().OrderBy(v => v));
	}

	[Fact]
	public void WhileTestLogs25DistinctNumbersThenBreakWhile()
	{
		Host.Reset();
		Attach<whileTest>();
		List<string> log = Logged(() => Scene.Click(Vector2.zero));
		Assert.Equal(26, log.Count);
		Assert.Equal("Break while", log[25]);
		// The first 25 lines are distinct integers from 0 to 25 inclusive, and the 26th is the
		// break message.
		int[] numbers = log.Take(25).Select(int.Parse).ToArray();
		Assert.Equal(25, numbers.Distinct().Count());
		Assert.All(numbers, n => Assert.InRange(n, 0, 25));
	}

	[Fact]
	public void MsgboxShowsOneOrTwoButtonsAndATapReportsTheDecision()
	{
		Host.Reset();
		// Prefabs the message box instantiates: a box texture, and the text used for its message
		// and buttons.
		Scene.Prefab("GUIAssets/gui_msgbox", typeof(GUITexture));
		Scene.Prefab("GUIAssets/InputName_text", typeof(GUIText));
		var box = new msgbox();
		// msgbox is a plain class, so the Owner calls msgBoxOperation each frame to handle taps.
		Attach<Owner>().tick = () => box.msgBoxOperation();

		box.callMsgBox("Quit?", "Yes", "No");
		Assert.Equal("Quit?", GameObject.Find("boxmessage").guiText.text);
		Assert.Equal(new Rect(120, 80, 720, 480), GameObject.Find("messagebox").guiTexture.pixelInset);
		Assert.Equal("Yes", GameObject.Find("btn_confirm").guiText.text);
		// Tapping decline records a press with a false decision and removes the box and both
		// buttons.
		Scene.Tap(GameObject.Find("btn_decline").guiText);
		Assert.True(box.hasButtonBeenPressed());
		Assert.False(box.getDecision());
		Assert.Null(GameObject.Find("messagebox"));
		Assert.Null(GameObject.Find("btn_confirm"));

		box.callMsgBox("Saved", "OK");
		// With only one button, the lone OK text is found by its label instead of a name.
		GUIText ok = GameObject.FindObjectsOfType(typeof(GUIText)).Cast<GUIText>().Single(t => t.text == "OK");
		// A new call resets the pressed flag left by the previous box.
		Assert.False(box.hasButtonBeenPressed());
		Scene.Tap(ok);
		Assert.True(box.hasButtonBeenPressed());
		Assert.True(box.getDecision());
		Assert.Null(GameObject.Find("messagebox"));
	}

	[Fact]
	public void SaveslotShowsTheSlotsAndATapReportsThePickOrTheClear()
	{
		Host.Reset();
		var slots = new saveslot();
		Attach<Owner>().tick = () => slots.SaveSlotOperation();
		// Three slots, then slot 1 filled with the name Ace, 200 RP and level 2, which its texts
		// then show.
		slots.initSaveSlotGUI(3);
		slots.writeSlot(1, "Ace", 200, 2, false);
		Assert.Equal(new[] { "Ace", "200", "2" }, new[] { "playerName_1", "gRP1", "playerLvl1" }.Select(n => GameObject.Find(n).guiText.text));
		GUITexture[] boxes = GameObject.FindObjectsOfType(typeof(GUITexture)).Cast<GUITexture>().Where(g => g.name == "saveSlot(Clone)").ToArray();
		// The boxes run down the screen 216 pixels apart (448, 232, 16), and their array index
		// matches the slot index, as the taps below show.
		Assert.Equal(new[] { 448f, 232f, 16f }, boxes.Select(b => b.pixelInset.y));

		// Slot 2 was never written, so picking it asks for a new save.
		Scene.Tap(boxes[2], TouchPhase.Began);
		Assert.True(slots.isSlotPicked());
		Assert.Equal(2, slots.getSlotIndex());
		Assert.True(slots.ShouldCreateNewSave());
		Assert.False(slots.HasClickedClrBtn());
		// resetStatus clears the last pick before the next tap, so each check sees only one tap.
		slots.resetStatus();
		Scene.Tap(GameObject.Find("gui_clrBtn_1").guiTexture, TouchPhase.Began);
		Assert.True(slots.HasClickedClrBtn());
		Assert.Equal(1, slots.getClearIndex());
		Assert.False(slots.isSlotPicked());
		slots.resetStatus();
		// Slot 1 holds Ace's data, so picking it does not ask for a new save.
		Scene.Tap(boxes[1], TouchPhase.Began);
		Assert.True(slots.isSlotPicked());
		Assert.False(slots.ShouldCreateNewSave());
	}

	[Fact]
	public void SwipeControlGlidesTheMainCameraInTheSwipesDirection()
	{
		Host.Reset();
		Transform cam = At("Main Camera", 0, 50, 0, typeof(Camera));
		cam.tag = "MainCamera";
		var swipe = new swipeControl();
		// The PC routine runs each frame from an Owner and reads mouse button 1 going down and up.
		Attach<Owner>().tick = () => swipe.SwipeRoutinePC();

		Host.MousePosition = new Vector2(400, 200);
		Host.MouseDown.Add(1);
		Host.Frame();
		// Pressed at (400, 200) and released at (440, 500). The camera is expected to glide to x =
		// -150 within about a second, with its height and z unchanged.
		Host.MousePosition = new Vector2(440, 500);
		Host.MouseUp.Add(1);
		Host.Frame();
		// One frame after the release, the glide has begun but not finished.
		Assert.InRange(cam.position.x, -149f, -1f);
		Host.Run(1f);
		Assert.InRange(cam.position.x, -151f, -149f);
		Assert.Equal(new Vector2(50, 0), new Vector2(cam.position.y, cam.position.z));

		// A second Owner runs the touch routine only while a touch is down; the first Owner still
		// calls the PC routine.
		Attach<Owner>().tick = () => { if (Input.touchCount > 0) swipe.SwipeRoutineAndroid(); };
		Scene.Tap(new Vector2(600, 300), TouchPhase.Began); // a quick swipe left, with no pause
		// A swipe of about 300 pixels, mostly leftward. The camera keeps x = -150 and moves to z =
		// -150.
		Scene.Tap(new Vector2(300, 320));
		Host.Run(1f);
		Assert.InRange(cam.position.x, -151f, -149f);
		Assert.InRange(cam.position.z, -151f, -149f);
	}

	[Fact]
	public void MainCtrlPutsTheTitleInPlaceAndSwapsItWhenSwitchsceneIsSet()
	{
		Host.Reset();
		Scene.Prefab("Scns/Scn_TitleScn");
		// mainCtrl instantiates the title prefab on its first frame.
		mainCtrl ctrl = Attach<mainCtrl>();
		Host.Frame();
		Assert.NotNull(GameObject.Find("Scn_TitleScn(Clone)"));

		ctrl.switchscene = mainCtrl.scenes.SaveSelection;
		// Setting switchscene makes the next frame log the load and destroy the title clone;
		// setting title back brings the clone back.
		Assert.Equal(new[] { "load Save Selection" }, Logged(Host.Frame));
		Assert.Null(GameObject.Find("Scn_TitleScn(Clone)"));
		ctrl.switchscene = mainCtrl.scenes.title;
		Host.Frame();
		Assert.NotNull(GameObject.Find("Scn_TitleScn(Clone)"));
	}
}
