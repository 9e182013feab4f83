using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The "defaultBattle" scene for the battle tests: mainCtrl (profile in a slot, mechs keyed, current
/// mission), the HUD _battleGUIPlacement finds, the option menu, cameras, spawn points and sound
/// sources, the mission's assets and prefabs, then "btlScnCtrl" started by a frame. The friendly
/// island lies around the origin, the AI island around (2000,0,0); tiles are 100 apart.
/// </summary>
public static class BattleFixture
{
	public const int Slot = 0;
	public static _battleCtrl_mk2 Ctrl;
	public static dataManager Data;
	public static MissionData Mission;
	/// <summary>The building types under Units/Building by name (CommandCenter, Mine, PowerPlant,
	/// Warehouse, Battery, Turret, MissileSilo, MechBay).</summary>
	public static Dictionary<string, BuildingInfo> Buildings;
	/// <summary>The mechs under Units/Mech, one of each type (Scout, Assult, Siege), all unlocked.</summary>
	public static Dictionary<string, MechInfo> Mechs;
	public static WeaponInfo Weapon;

	// HUD: "group: textures | texts"; groups listed as "-" stay at the top level.
	static readonly string[] Hud =
	{
		"-: btn_bldMenuExtend btn_buildBuilding btn_buildMech btn_attack btn_launchMech ingame_msgBack btn_track missile_tracking_frame"
			+ " gui_Material gui_Energy gui_materialBar gui_EnergyBar gui_materialbarback gui_Energybarback | txt_ingameMsg txt_MaterialAmount txt_EnergyAmount",
		"gui_cameraToggle: btn_toggleFriendlyIsland btn_toggleAIIsland btn_camCtrl_toggle |",
		"gui_buildmenu: buildmenu_back btn_building_cancel bld_thumbnail_01 bld_thumbnail_02 bld_thumbnail_03 bld_thumbnail_04"
			+ " thumbnailSelection_01 thumbnailSelection_02 thumbnailSelection_03 thumbnailSelection_04 btn_building_offensive"
			+ " btn_building_Denfensive btn_building_generator btn_building_storage btn_mech_scoutmech btn_mech_assultmech"
			+ " btn_mech_siegemech buildingDescriptionFrame | build_buildcost build_buildtime buildingDescriptionText",
		"gui_missionobjective: btn_ObjectiveToggle objective_back_01 objective_back_02 | objectives_text_01 objectives_text_02",
		"gui_intMission: commandcenter_frame btn_startMission thb_commandcenter_01 thb_commandcenter_02 thb_commandcenter_03 |",
		"gui_attack: attackthb_frame attackbld_thb btn_cancelattack |",
		"gui_launchgroup: launchingGroup btn_launch btn_cancellaunch launchgrp_01 launchgrp_02 launchgrp_03 launchgrp_04 | gui_energycost",
		"gui_optionMenu: btn_optionToggle optionmenuback btn_option_cancel btn_music btn_sound btn_surrender btn_returnTitle"
			+ " btn_ExitGame optionMsgboxframe btn_optionConfirm btn_optionCancel |",
	};
	static readonly string[] CamPad = { "btn_camCtrl_up", "btn_camCtrl_down", "btn_camCtrl_left", "btn_camCtrl_right",
		"btn_hitTest_Up", "btn_hitTest_Down", "btn_hitTest_Left", "btn_hitTest_Right" };
	static readonly string[] Sounds = { "IncomingMissile", "IncomingMech", "msgbeep", "slide", "button", "error" };
	static readonly string[] Tiles = { "ArtAsset/ScnProp/pfb_buildableTile", "ArtAsset/ScnProp/pfb_unbuildableTile",
		"ArtAsset/scnProp/pfb_deployable", "ArtAsset/scnProp/pfb_attacktile" };

	/// <summary>Builds the scene and runs the first frame (Start). The mission is Mission_&lt;level&gt; and
	/// the slot's unlocked level is <paramref name="level"/>; timeLimit is in minutes.</summary>
	public static _battleCtrl_mk2 Start(bool tutorial = false, MissionDifficulty difficulty = MissionDifficulty.Easy,
		float timeLimit = 0, int materialGoal = 0, int commandCentres = 2, int level = 0, int material = 500, int energy = 300)
	{
		Data = Scene.Start();
		Application.LoadLevel("defaultBattle");
		Host.Frame();
		Scene.Make("MusicSource", null, typeof(AudioSource)).tag = "MusicSource";

		foreach (string line in Hud)
		{
			string[] parts = line.Split(':', '|');
			Transform parent = parts[0] == "-" ? null : Scene.Make(parts[0]).transform;
			Scene.Textures(parent, Names(parts[1]));
			Scene.Texts(parent, Names(parts[2]));
		}
		Scene.Textures(Scene.Textures(null, "cam_ctrl_frame")[0].transform, CamPad);
		foreach (string name in "Main Camera,Building_Camera,AI_Camera,Attack_Camera,Camera_missile".Split(','))
			Scene.Make(name, null, typeof(Camera));
		GameObject.Find("Main Camera").tag = "MainCamera";
		Scene.Make("friendly_spawnpoint");
		Scene.Make("AI_spawnpoint").transform.position = new Vector3(2000, 0, 0);
		foreach (string s in Sounds) Scene.Make("SoundSource_" + s, null, typeof(AudioSource));

		// Assets come after the level load (a load clears every top-level object, prefabs too), and the
		// profile after the mechs, so the free ones start unlocked as on the title screen.
		RegisterAssets();
		if (tutorial)
		{
			GameObject tut = new GameObject("Tut_guiGroup", typeof(GUITexture));
			Scene.Textures(tut.transform, "Assistant_pic", "btn_skip", "btn_next", "tut_messageframe");
			Scene.Texts(tut.transform, "tut_text");
			Host.AddResource("GUIAssets/Tut_guiGroup", tut);
		}
		Mission = MakeMission(level, difficulty, timeLimit, materialGoal, commandCentres, material, energy);
		Data.createNewProfile(Slot, "Ace");
		Data.writeSaveSlot(Slot, level, 200);
		Data.CurrentSlot = Slot;
		Data.initMechKey(Slot);
		Data.setCurrentMissionDetail(level);
		Data.NeedTutorial = tutorial;

		GameObject ctrl = new GameObject("btlScnCtrl");
		ctrl.tag = "ScnControl";
		Ctrl = ctrl.AddComponent<_battleCtrl_mk2>();
		Host.Frame();
		return Ctrl;
	}

	public static Camera Cam(string name) { return GameObject.Find(name).GetComponent<Camera>(); }
	public static GUITexture Texture(string name) { return GameObject.Find(name).guiTexture; }
	public static GUIText Text(string name) { return GameObject.Find(name).guiText; }

	/// <summary>Where a world point shows on screen through the camera (the building camera if none).</summary>
	public static Vector2 OnScreen(Vector3 world, Camera cam = null)
	{
		cam = cam ?? Cam("Building_Camera");
		Rect r = cam.pixelRect;
		Vector3 p = Quaternion.Inverse(cam.transform.rotation) * (world - cam.transform.position);
		float sy = cam.orthographic ? cam.orthographicSize : p.z * Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
		return new Vector2(r.x + (p.x / (sy * cam.aspect) + 1) * 0.5f * r.width, r.y + (p.y / sy + 1) * 0.5f * r.height);
	}

	/// <summary>A tap where the world point shows through the camera.</summary>
	public static void Tap(Vector3 world, Camera cam = null) { Scene.Tap(OnScreen(world, cam)); }
	/// <summary>A tap on a HUD button by name.</summary>
	public static void Tap(string button) { Scene.Tap(Texture(button)); }

	static string[] Names(string list) { return list.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries); }

	/// <summary>Points on the ground from x0 on: (x, z) pairs.</summary>
	static List<Vector3> At(float x0, params float[] xz)
	{
		var list = new List<Vector3>();
		for (int i = 0; i < xz.Length; i += 2) list.Add(new Vector3(x0 + xz[i], 0, xz[i + 1]));
		return list;
	}
	static readonly float[] Square = { -100, -100, -100, 0, -100, 100, 0, -100, 0, 0, 0, 100, 100, -100, 100, 0, 100, 100 };

	/// <summary>A prefab (out of the scene) with a box collider of the given size and named children,
	/// each child an AudioSource (a "_deplete" child gets a Renderer).</summary>
	static GameObject Model(string path, Vector3 box, params string[] children)
	{
		var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		if (box != Vector3.zero) go.AddComponent<BoxCollider>().size = box;
		foreach (string c in children)
			Scene.Make(c, go.transform, c.Contains("_deplete") ? typeof(MeshRenderer) : typeof(AudioSource))
				.transform.localPosition = new Vector3(0, 10, 0);
		Host.AddResource(path, go);
		return go;
	}

	static void RegisterAssets()
	{
		foreach (string t in Tiles) Model(t, new Vector3(40, 1, 40));
		Model("ArtAsset/ScnProp/pfb_tmpbld", new Vector3(50, 60, 50));
		Model("ArtAsset/ScnProp/pfb_attackcursor", new Vector3(60, 60, 60)); // stands above the building it marks
		Model("ArtAsset/Building/pfb_constructionyard", new Vector3(40, 20, 40), "constructionSound");
		Model("ArtAsset/Building/pfb_mechbuilding", Vector3.zero).AddComponent<AudioSource>();
		Model("ArtAsset/FX/exp_large", Vector3.zero).AddComponent<AudioSource>();
		foreach (string side in new[] { "f", "a" })
			Model("ArtAsset/transport/pfb_transport_" + side, new Vector3(60, 20, 60), "crane_bone").AddComponent<AudioSource>();
		Model("GUIAssets/gui_fadeToBlack", Vector3.zero).AddComponent<GUITexture>();
		GameObject board = new GameObject("missionresultboard", typeof(GUITexture));
		board.guiTexture.pixelInset = new Rect(0, 0, 100, 50);
		Scene.Textures(board.transform, "btn_leavemission");
		Scene.Texts(board.transform, "txt_Complete", "txt_fail", "txt_reward");
		Host.AddResource("GUIAssets/battle/missionresultboard", board);

		Weapon = Scene.Asset<WeaponInfo>("Units/Weapon/Cannon");
		Weapon.str_wepname = "Cannon";
		Weapon.thisweapontype = WeaponType.Projectile;
		Weapon.thisweaponbehavior = WeaponBehaviorType.OneShotStraight;
		Weapon.wepMatPath_b = "Materials/weapon_b";
		Weapon.wepMatPath_r = "Materials/weapon_r";
		Weapon.int_wepdamage = 20;
		Weapon.projectilehealth = 10;
		Weapon.flt_weprange = 150;
		Weapon.flt_wepcooldowntime = 2;
		Weapon.flt_weaponspeed = 200;
		Weapon.flt_weapondestroytime = 5;
		Weapon.int_wep_multishot_shotperround = 1;
		Weapon.gbj_wepmodel = Model("Models/shell", new Vector3(4, 4, 4)).AddComponent<Rigidbody>().gameObject;
		Weapon.gbj_wepmodel.AddComponent<MeshRenderer>();
		// Its own impact model, so the exp_large a destroyed unit leaves is the only one.
		Weapon.gbj_wepimpactmodel = Model("Models/impact", Vector3.zero).AddComponent<AudioSource>().gameObject;

		Buildings = new Dictionary<string, BuildingInfo>();
		Building("CommandCenter", BuildingtypeList.Special, Battle_BuildingTypeList.None, 0);
		Building("Mine", BuildingtypeList.ResourceIncrese, Battle_BuildingTypeList.Generator, 100).int_resourcesIncrement = 10;
		Building("PowerPlant", BuildingtypeList.EnergyIncrease, Battle_BuildingTypeList.Generator, 100).int_energyIncrement = 10;
		Building("Warehouse", BuildingtypeList.ResourceCap, Battle_BuildingTypeList.Storage, 100).int_ResourcesCapIncrement = 500;
		Building("Battery", BuildingtypeList.EnergyCap, Battle_BuildingTypeList.Storage, 100).int_EnergyCapIncrement = 500;
		Building("Turret", BuildingtypeList.Defensive, Battle_BuildingTypeList.Defensive, 150, "spawnpoint_01", "rotation")
			.blddefensivetype = DefensiveType.Ground;
		Building("MissileSilo", BuildingtypeList.Offensive, Battle_BuildingTypeList.Offensive, 200, "spawnpoint_01", "silo_deplete")
			.int_bldEnergyCost = 100;
		Building("MechBay", BuildingtypeList.Spawnable, Battle_BuildingTypeList.Offensive, 200, "spawnpoint");

		Mechs = new Dictionary<string, MechInfo>();
		foreach (MechTypeList type in new[] { MechTypeList.Scout, MechTypeList.Assult, MechTypeList.Siege })
		{
			MechInfo m = Mechs[type.ToString()] = Scene.Asset<MechInfo>("Units/Mech/" + type);
			m.str_mechname = type.ToString();
			m.mechtype = type;
			m.int_mechcost = 100;
			m.int_mechhealth = 100;
			m.flt_mechbuildingtime = 2;
			m.flt_mechmovementspeed = 10;
			m.texture_mechthumbnail = new Texture { name = "thb_" + type };
			m.mechweaponhpname = new List<string> { "hp_01" };
			m.mechweapon = new List<WeaponInfo> { Weapon };
			m.mechmodel_low = MechModel("Models/" + type + "_b");
			m.mechmodel_low_r = MechModel("Models/" + type + "_r");
		}
	}

	/// <summary>A mech on the layer that takes no taps, with a body and a range sphere of 100: a raider
	/// dropped on the friendly island by the silo stays out of reach of the mech in the bay.</summary>
	static GameObject MechModel(string path)
	{
		GameObject m = Model(path, new Vector3(10, 10, 10), "hp_01");
		m.layer = 2;
		Range(m, 100);
		m.AddComponent<Animation>();
		m.AddComponent<Rigidbody>();
		return m;
	}

	static void Range(GameObject model, float radius)
	{
		SphereCollider range = model.AddComponent<SphereCollider>();
		range.radius = radius;
		range.isTrigger = true;
	}

	static BuildingInfo Building(string name, BuildingtypeList type, Battle_BuildingTypeList menu, int cost, params string[] children)
	{
		BuildingInfo b = Scene.Asset<BuildingInfo>("Units/Building/" + name);
		b.str_bldName = name;
		b.str_bldDescription = name;
		b.abuildingtype = type;
		b.battleBld_type = menu;
		b.int_bldcost = cost;
		b.int_bldhealth = 200;
		b.flt_bldbuildTime = 1;
		b.thb_bldthumbnail = new Texture { name = "thb_" + name };
		b.wep_weapon = Weapon;
		foreach (string side in new[] { "_b", "_r" })
		{
			GameObject m = Model("Models/" + name + side, new Vector3(40, 40, 40), children);
			if (type == BuildingtypeList.Defensive) Range(m, 120);
			if (type == BuildingtypeList.Offensive) m.AddComponent<MeshRenderer>();
			if (side == "_b") b.trn_bldModel_b = m.transform; else b.trn_bldModel_r = m.transform;
		}
		Buildings[name] = b;
		return b;
	}

	static MissionData MakeMission(int level, MissionDifficulty difficulty, float timeLimit, int materialGoal, int commandCentres, int material, int energy)
	{
		MapInfo map = Scene.Asset<MapInfo>("Units/Map/Map_01");
		GameObject island = new GameObject("pfb_mission_01");
		// The ground under both islands, below the spawn points (the models' turn lays them flat) and
		// below a shot's first second of descent.
		BoxCollider ground = Scene.Make("terrain_Collidable", island.transform, typeof(BoxCollider)).GetComponent<BoxCollider>();
		ground.center = new Vector3(1000, -20, 0);
		ground.size = new Vector3(5000, 20, 3000);
		Scene.Make("palm_decor", island.transform);
		Host.AddResource("ArtAsset/Map/pfb_mission_01", island);
		map.gbj_mapmesh = island;
		// A 3x3 grid 100 apart on each island; the friendly bay and silo stand on two of its tiles.
		map.vector_friendlybuildabletilepos = At(0, Square);
		map.bldinfo_friendlybuildings = new List<BuildingInfo> { Buildings["MechBay"], Buildings["MissileSilo"] };
		map.vector_friendlybuildingpos = At(0, 100, 100, 100, -100);
		map.vector_friendlydeployablepos = At(-250, 0, -100, 0, 0, 0, 100);
		map.vector_aibuildableyilepos = At(2000, Square);
		map.bldinfo_aibuilding = new List<BuildingInfo> { Buildings["CommandCenter"], Buildings["CommandCenter"],
			Buildings["Turret"], Buildings["MechBay"], Buildings["MissileSilo"], Buildings["Mine"] };
		map.vector_aibuildingpos = At(2000, 100, 0, -100, 0, 0, 100, 0, -100, 100, 100, -100, -100);
		map.vector_aideployablepos = At(2250, 0, -100, 0, 0, 0, 100);

		MissionData m = Scene.Asset<MissionData>("Units/Mission/Mission_" + level);
		m.int_missionID = level;
		m.str_missionName = "Mission " + level;
		m.mfo_missionmap = map;
		m.PlayerCommandeCenterCount = commandCentres;
		m.adifficulity = difficulty;
		m.int_playerStartingResources = material;
		m.int_playerStartingEnergy = energy;
		m.int_enemyStartingResources = 500;
		m.int_enemyStartingEnergy = 300;
		m.flt_missionTimeLimit = timeLimit;
		m.int_missionResourcesGoal = materialGoal;
		m.int_missionreward = 150;
		return m;
	}
}
