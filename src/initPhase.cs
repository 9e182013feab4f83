/*
 * Runs the setup phase in which the player places command centres before a battle. After
 * initINITIALPHASE, the caller invokes the Android or PC operation each frame. A release on
 * buildable ground outside the GUI area creates a temporary building, and a later release on that
 * temporary building confirms it. Placement ends when the start button is pressed with at least
 * one centre placed or when every allowed centre is placed. At that point the count is passed to
 * the battle controller, isInitComplete turns true and random mechs are spawned at every mech bay.
 * killInitGroup then removes the setup GUI.
 */
using UnityEngine;
using System.Collections.Generic;

public class initPhase {

	enum PlacementPhase{
		CreateTmp,
		CreateCC
	};

	PlacementPhase aplacementphase;

	GameObject initGUIGameObject;
	List<GUITexture> CommandCenterThumbnails;
	GUITexture btn_Start;
	/// <summary>
	/// Maximum number of centres, taken from the data manager; CurrentCommandCenterCount counts up
	/// from 0 as each one is confirmed.
	/// </summary>
	int CommandCenterCount; //inital command remaning
	int CurrentCommandCenterCount; //current command remaining
	PickPosition apicker;
	bool initComplete;
	dataManager  adatamanager;
	BuildCreation anewcreation;
	BuildingInfo CommandCenterInfo;
	guiareatest  initArea;
	Camera buildingCamera;

	public void initINITIALPHASE(GameObject agameobject, int CCCount,dataManager amanager, guiareatest anarea){

		initComplete = false;

		initGUIGameObject = agameobject;
		GUIElement[] AllUIElements = agameobject.GetComponentsInChildren<GUIElement>();
		adatamanager = amanager;
		initArea = anarea;
	
		CommandCenterCount = amanager.getPlayerCommandCenterCount();
		CommandCenterThumbnails= new List<GUITexture>();
		buildingCamera = GameObject.Find("Building_Camera").GetComponent<Camera>();
		foreach(GUIElement g in AllUIElements){

			if(g.name.Contains("thb_commandcenter")){

				CommandCenterThumbnails.Add(g as GUITexture);
				g.enabled = false;

			}

			if(g.name == "btn_startMission"){

				btn_Start = g as GUITexture;
			}
		}


		// Shows one thumbnail per allowed centre, which requires at least CommandCenterCount
		// thumbnails under the GUI object.
		for(int i = 0; i < CommandCenterCount; i++){
			CommandCenterThumbnails[i].enabled = true;
		}

		apicker = new PickPosition();

		anewcreation = new BuildCreation();
		anewcreation.initBldCreation(amanager);
		CommandCenterInfo = Resources.Load("Units/Building/CommandCenter") as BuildingInfo;

		aplacementphase = PlacementPhase.CreateTmp;
	}

	public void InitOperationAndroid(){

		Vector3? Pressed = null;
		
		// Acts only on the frame the first touch ends, so a tap counts once.
		if(Input.touchCount> 0 && Input.touches[0].phase== TouchPhase.Ended ){
			Pressed = Input.touches[0].position;
		}
		
		if(!Pressed.HasValue)
			return;
		
		Vector3 pos = Pressed.Value;


		if(btn_Start.HitTest(pos) && CurrentCommandCenterCount > 0){
		

			_battleCtrl_mk2 aCTRL = Object.FindObjectOfType(typeof(_battleCtrl_mk2)) as _battleCtrl_mk2;
			
			anewcreation.cancelBuild();
			aCTRL.setFriendCommandCenterCount(CurrentCommandCenterCount);
			initComplete = true;

			spawnRandomMech(adatamanager);
		}

		// Checked before the temporary-building test, so a release on valid ground places or moves
		// the temporary building instead of confirming it.
		bool isBuildable = apicker.getBuildablePosition(pos, buildingCamera);
		
		// checkArea keeps presses on the GUI panel from placing buildings in the world behind it.
		if(isBuildable && !checkArea(pos)){
			
			
			anewcreation.createTmpBuilding(CommandCenterInfo,apicker.getPickedPosition());

			return ;
		}

		bool isTmpBuildable = apicker.getTmpBldPosition(pos, buildingCamera);

		if(!isTmpBuildable)
			return;


		if(isTmpBuildable && !checkArea(pos)){

			anewcreation.createBuilding(CommandCenterInfo);

			// Clears thumbnails from last to first; with 3 allowed, the first confirm clears index
			// 2, the second index 1 and the third index 0.
			CommandCenterThumbnails[CommandCenterCount-CurrentCommandCenterCount-1].texture = null;

			CurrentCommandCenterCount++;
			
			// Reaching the limit finishes setup just as pressing start does.
			if(CurrentCommandCenterCount == CommandCenterCount){
				
				_battleCtrl_mk2 aCTRL = Object.FindObjectOfType(typeof(_battleCtrl_mk2)) as _battleCtrl_mk2;
				aCTRL.setFriendCommandCenterCount(CurrentCommandCenterCount);

				initComplete = true;

				spawnRandomMech(adatamanager);
			}
		};
	
	}

	public void initOperationPC(){

		Vector3? Pressed = null;

		if(Input.GetMouseButtonUp(0)){
			Pressed = Input.mousePosition;
		}
		
		if(!Pressed.HasValue)
			return;
		
		Vector3 pos = Pressed.Value;

		// Requires at least one confirmed centre; otherwise the press is ignored and returns
		// without placing anything.
		if(btn_Start.HitTest(pos) && Input.GetMouseButtonUp(0)){
			if(CurrentCommandCenterCount == 0 ){

				return;
			}



			_battleCtrl_mk2 aCTRL = Object.FindObjectOfType(typeof(_battleCtrl_mk2)) as _battleCtrl_mk2;

			aCTRL.setFriendCommandCenterCount(CurrentCommandCenterCount);
			initComplete = true;

			anewcreation.cancelBuild();

			spawnRandomMech(adatamanager);
		}

		bool isBuildable = apicker.getBuildablePosition(pos, buildingCamera);

		if(isBuildable && !checkArea(pos)){
				
			
			anewcreation.createTmpBuilding(CommandCenterInfo,apicker.getPickedPosition());

			return ;
		}

		bool isTmpBuildable = apicker.getTmpBldPosition(pos, buildingCamera);

		if(!isTmpBuildable)
			return;


		if(isTmpBuildable && !checkArea(pos)){

				anewcreation.createBuilding(CommandCenterInfo);

				CommandCenterThumbnails[CommandCenterCount-CurrentCommandCenterCount-1].texture = null;

				CurrentCommandCenterCount++;

				if(CurrentCommandCenterCount == CommandCenterCount){
					
					_battleCtrl_mk2 aCTRL = Object.FindObjectOfType(typeof(_battleCtrl_mk2)) as _battleCtrl_mk2;
					aCTRL.setFriendCommandCenterCount(CurrentCommandCenterCount);

					initComplete = true;

					spawnRandomMech(adatamanager);
				}
		};
	}

	public void spawnRandomMech(dataManager amanager){

		GameObject[] allfriendlyBuildings = GameObject.FindGameObjectsWithTag("FriendlyBuilding");
		GameObject[] allAIBuildings = GameObject.FindGameObjectsWithTag("AIBuilding");
		// With no unlocked mechs, no mech is placed on either side.
		List<MechInfo> availableMech = adatamanager.getUnlockedMechList();

		if(availableMech.Count == 0){

			return;
		}

	
		foreach(GameObject g in allfriendlyBuildings){

			if(g.GetComponent<_bld_Mechbay>()){

				// The integer maximum is exclusive, so each mech bay gets a uniformly chosen index
				// from 0 to Count-1, picked separately for each bay.
				int mechindex = Random.Range(0, availableMech.Count);

				_mechPlacement afriendlyMechPlacement = new _mechPlacement();

				afriendlyMechPlacement.initPlacement(availableMech[mechindex],g.transform,Side.Player);
			}
		}
		foreach(GameObject g in allAIBuildings){

			if(g.GetComponent<_bld_Mechbay>()){

				int mechindex = Random.Range(0, availableMech.Count);
				
				_mechPlacement aAIMechPlacement = new _mechPlacement();
				
				aAIMechPlacement.initPlacement(availableMech[mechindex],g.transform,Side.AI);
			}
		}
	}

	public bool isInitComplete(){
		return initComplete;
	}

	public void killInitGroup(){

		Object.Destroy(initGUIGameObject);
	}

	/// <summary>
	/// True when the position falls inside the GUI area passed at init.
	/// </summary>
	bool checkArea(Vector3 apos){

		bool contains = false;
		
		if(initArea.isInArea(apos)){
			
			contains = true;
		}

		return contains;
	}
}
