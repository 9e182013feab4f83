/*
 * Drives a mech-construction test scene from keyboard keys. Start gathers the battle controller,
 * the camera toggle, two mech assets from Resources and the friendly buildable positions from the
 * dataManager. Nothing else runs until C calls init, which records the AI and friendly mech bays,
 * places an AI mech at each AI bay, sets up the friendly bays and switches off the AI behaviour.
 * After that, T and P pick up to three free friendly positions and send AI mechs there, L rebuilds
 * mechs, H points the camera at the first AI bay, V hides tiles and Z spawns tile markers.
 */
using UnityEngine;
using System.Collections.Generic;


public class mechConstruction_tes : MonoBehaviour
{
		/// <summary>
		/// Transforms of the friendly bays found by init.
		/// </summary>
		private List<Transform>  aMbay = new List<Transform> ();
		/// <summary>
		/// Transforms of the AI bays, added in the same order as abay, so an index refers to the
		/// same building in both lists.
		/// </summary>
		private List<Transform>  aiMbay = new List<Transform> ();
	

		private MechInfo MechToBeConstructed;
		private MechInfo AIMechToBeConstructed;
		private _mechPlacement  anewPlacement;
		private _battleCtrl_mk2 acontrol;
		private bool hasinit;
		private bool  playerMechHasCreated;
		private CameraToggle acamToggle;
		private TilePlacement anewTile;
		private Transform spawnPoint;
		private Side ASide;
		private buildingToggles abldtoggle;
		 
		/// <summary>
		/// Every friendly buildable position from the dataManager, read once in Start and used as
		/// the pool for attack destinations.
		/// </summary>
		private List<Vector3> all_f_bldpos = new List<Vector3>();
		/// <summary>
		/// Rebuilt by getRandomAtkPos on each T or P press; it holds at most three distinct
		/// positions.
		/// </summary>
		private List<Vector3> deployablePos = new List<Vector3>();
		private BuildCreation acreation;
	
		/// <summary>
		/// Friendly bay components, set up by init with the MechBay BuildingInfo.
		/// </summary>
		private List<_bld_Mechbay> mbay =  new List<_bld_Mechbay>();
		private List<_bld_Mechbay> abay =  new List<_bld_Mechbay>();
	

		// Use this for initialization
		void Start ()
		{
				ASide  = Side.Player;
				acontrol = FindObjectOfType (typeof(_battleCtrl_mk2)) as _battleCtrl_mk2;
				GameObject camToggleObj = GameObject.Find ("gui_cameraToggle");
				acamToggle = new CameraToggle ();
				acamToggle.init (camToggleObj);


				anewPlacement = new _mechPlacement ();
				hasinit = false;



				MechToBeConstructed = Resources.Load ("Units/Mech/Eye") as MechInfo;
				AIMechToBeConstructed = Resources.Load ("Units/Mech/Ranger") as MechInfo;

				dataManager adataManager = FindObjectOfType (typeof(dataManager)) as dataManager;

				abldtoggle = new buildingToggles ();
				acreation = new BuildCreation ();
				acreation.initBldCreation (adataManager);
				anewTile = new TilePlacement ();
				anewTile.InitTilePlacement (adataManager);
				all_f_bldpos = adataManager.getFriendlyBuildablePos ();


		}
	
		// Update is called once per frame
		void Update ()
		{
				// C sets up once; pressing it again would append the bays a second time.
				if (Input.GetKeyUp (KeyCode.C) && !hasinit) {
						init ();
				}
		
				// Every key below relies on the bay lists that init fills, so they all wait for
				// it.
				if (!hasinit) {
						return;
				}


				
				if (Input.GetKeyUp (KeyCode.T)) {
						// Positions are drawn first so the loop below has destinations to pair
						// with the bays.
						getRandomAtkPos ();

						// Uses up to the first three AI bays, as many as there are free positions.
						for (int i = 0; i < 3 && i < abay.Count && i < deployablePos.Count; i++) {

			_transportlauncher anewlaunch = new _transportlauncher();
			
			// Each transport starts at bay i's spawn point, ends at drawn position i and carries
			// that bay's MECH on the AI side.
			anewlaunch.init(abay[i].getSpawnPoint().position,deployablePos[i],abay[i].MECH,Side.AI,false);
			
						}
				}

				if (Input.GetKeyUp (KeyCode.P)) {
						getRandomAtkPos ();
						relaunch ();
				}

				if (Input.GetKeyUp (KeyCode.L)) {
						rebuildMech ();
				}

				if (Input.GetKeyDown (KeyCode.H)) {
						// Indexes the first AI bay, so at least one AI mech bay must have been
						// found by init.
						acamToggle.setTrackDestination (aiMbay [0].position);
				}

				if (Input.GetKeyUp (KeyCode.V)) {
						anewTile.HideAllTiles ();
				}
		
				
				if (Input.GetKeyDown (KeyCode.Z)) {

						MechDeployablePos aPos = new MechDeployablePos ();
						// Spawns one tagged buildable-tile prefab at each deployable position the
						// MechDeployablePos helper returns.
						List<Vector3> allVec = aPos.getDeployablePos (acontrol.getDataManager ());
						GameObject thePFB = Resources.Load ("ArtAsset/ScnProp/pfb_buildableTile") as GameObject;
						foreach (Vector3 a in allVec) {
								GameObject aPFB = Instantiate (thePFB) as GameObject;
								aPFB.transform.position = a;
								aPFB.tag = "BuildableTile";
						}
				}
		}

		/// <summary>
		/// Gathers the AI mech bays that can launch, picks up to three distinct ones at random and
		/// launches each toward the matching drawn position.
		/// </summary>
		private void relaunch ()
		{
				GameObject[] all_ai_buildings = GameObject.FindGameObjectsWithTag ("AIBuilding");
				List<_bld_Mechbay> rebbay = new List<_bld_Mechbay> ();
				List<_bld_Mechbay> atklist = new List<_bld_Mechbay> ();

				foreach (GameObject a in all_ai_buildings) {
						if (a.GetComponent<_bld_Mechbay> ()) {
								_bld_Mechbay bay = a.GetComponent<_bld_Mechbay> ();
								if (bay.CanThisBuildLaunch) {
										rebbay.Add (bay);
								}

						}
				}

				// A repeated pick undoes the step with i--, so the loop ends with min(3, count)
				// distinct bays; for example, two launchable bays always yield both.
				for (int i=0; i<3 && i<rebbay.Count; i++) {
						int rand = Random.Range (0, rebbay.Count);
						if (!atklist.Contains (rebbay [rand])) {
								atklist.Add (rebbay [rand]);
						} else {
								i--;
						}

				}


				// Bay i gets deployable position i; bays beyond the free positions stay home.
				for (int i=0; i<atklist.Count && i<deployablePos.Count; i++) {
						atklist [i].setLaunchDesPos (deployablePos [i]);
						atklist[i].LaunchMech();
				}

		
		}

		/// <summary>
		/// Builds deployablePos from the friendly buildable positions that no current friendly
		/// building occupies, picking up to three distinct ones at random.
		/// </summary>
		private void getRandomAtkPos ()
		{

				//search
				GameObject[] all_f_building = GameObject.FindGameObjectsWithTag ("FriendlyBuilding");
				List<Vector3> abldpos = new List<Vector3> ();
				List<Vector3> availablePos = new List<Vector3> ();
				// A new list on each call, so draws from a previous press never carry over.
				deployablePos = new List<Vector3>();

				//get all current buildings
				foreach (GameObject a in  all_f_building) {
						abldpos.Add (a.transform.position);
				}

				//vaild deployable pos
				foreach (Vector3 a in all_f_bldpos) {
						// List.Contains compares with Vector3.Equals, so a building counts as
						// occupying a position only when it sits exactly on it.
						if (!abldpos.Contains (a)) {
								availablePos.Add (a);
						}
				}

				// Same redraw-on-duplicate pattern as relaunch: with five free positions it keeps
				// three distinct ones; with two it keeps both.
				for(int i=0;i<3 && i<availablePos.Count;i++){
					int aval = Random.Range(0,availablePos.Count);
						if(!deployablePos.Contains(availablePos[aval])){
							deployablePos.Add(availablePos[aval]);
						}else{
							i--;
						}
				}


		}

		/// <summary>
		/// Places a new Eye mech at each friendly mech bay and a new Ranger mech at each AI mech
		/// bay whose CanThisBuildMech is true.
		/// </summary>
		private void rebuildMech ()
		{

				GameObject[] all_f_bay_gameobject = GameObject.FindGameObjectsWithTag ("FriendlyBuilding");
				GameObject[] all_ai_bay_gameobject = GameObject.FindGameObjectsWithTag ("AIBuilding");

				foreach (GameObject abld in all_f_bay_gameobject) {
						if (abld.GetComponent<_bld_Mechbay> () && abld.GetComponent<_bld_Mechbay>().CanThisBuildMech == true) {
								_mechPlacement aplacement = new _mechPlacement ();
								aplacement.initPlacement (MechToBeConstructed, abld.transform, Side.Player);
						}
				}

				foreach (GameObject abld in all_ai_bay_gameobject) {
						if (abld.GetComponent<_bld_Mechbay> () && abld.GetComponent<_bld_Mechbay>().CanThisBuildMech == true) {
								_mechPlacement aplacement = new _mechPlacement ();
								aplacement.initPlacement (AIMechToBeConstructed, abld.transform, Side.AI);
						}
				}
		}

		private void init ()
		{

				dataManager adataManager = FindObjectOfType (typeof(dataManager)) as dataManager;
				_mechPlacement[] aiMechPlacement;
				GameObject[] all_ai_building = GameObject.FindGameObjectsWithTag ("AIBuilding");
				foreach (GameObject aa in all_ai_building) {
						if (aa.GetComponent<_bld_Mechbay> ()) {
								aiMbay.Add (aa.transform);
								abay.Add (aa.GetComponent<_bld_Mechbay>());
						}
				}

		
				// One placement per AI bay, indexed the same as aiMbay.
				aiMechPlacement = new _mechPlacement[aiMbay.Count];
		
				for (int i=0; i<aiMechPlacement.Length; i++) {
						aiMechPlacement [i] = new _mechPlacement ();
						aiMechPlacement [i].initPlacement (AIMechToBeConstructed, aiMbay [i], Side.AI);
				}
		

				GameObject[] all_f_building = GameObject.FindGameObjectsWithTag ("FriendlyBuilding");
				int i1=0;
				foreach (GameObject a in all_f_building) {
						if (a.GetComponent<_bld_Mechbay> ()){
								aMbay.Add (a.transform);
							mbay.Add(a.GetComponent<_bld_Mechbay>());
						}
				}
		
			
				// The same BuildingInfo, together with ASide (Player), goes to every friendly bay.
				BuildingInfo bay = Resources.Load ("Units/Building/MechBay") as BuildingInfo;

	
	
				foreach(_bld_Mechbay a in mbay){
					a.init(bay,ASide,adataManager);
				}

		

				hasinit = true;
				// Turns off the _ai_behavior component on the battle controller's object, leaving
				// the AI side to these keys.
				acontrol.gameObject.GetComponent<_ai_behavior> ().enabled = false;
		
				Debug.Log ("Mech Test has Inited");
		
		}
}
