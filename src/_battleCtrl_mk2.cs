/*
 * Runs one battle scene. Start builds the resource counters, camera, objective, message,
 * placement, menu and sound helpers from the GUI placement and the dataManager found on mainCtrl.
 * FixedUpdate then steps a small state machine: in Init the init phase runs until it reports
 * completion, then InProgress drives resources, objectives, camera, touch input and the victory
 * check. Once the victory status leaves None the battle pauses and shows the result board once;
 * after a touch dismisses the board it fades to black and loads the next scene. Other scripts
 * reach the battle through the public methods, which forward to the helpers or change the command
 * center counts that decide the outcome.
 */
using UnityEngine;

public class _battleCtrl_mk2 : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Every helper below reads from this dataManager, so a scene without a mainCtrl object
		// carrying one throws here.
		adataManager=GameObject.Find("mainCtrl").GetComponent<dataManager>();
		_battleGUIPlacement theGUIPlacement= new _battleGUIPlacement();
		theGUIPlacement.ArrangeGUIs();
		aCollection = theGUIPlacement.getCurrentCollection();//for Lag Testing
		FriendlyMaterial = new ResourceCounter();
		FriendlyEnergy   = new ResourceCounter();
		
		// Both counters start from the dataManager's starting values, are bound to their bar and
		// text, and are stepped by ResourceOperation during InProgress.
		FriendlyMaterial.initResourceCounter(adataManager.getFriendlyStartingCash(),theGUIPlacement.getMaterialBar(),theGUIPlacement.getMaterialText() );
		FriendlyEnergy.initResourceCounter(adataManager.getFriendlyStartingEnergy() ,theGUIPlacement.getEnergyBar(),theGUIPlacement.getEnergyText());
		
		aCamToggle = new CameraToggle();
		aCamToggle.init(theGUIPlacement.getCameraToggleGroup());
		
		gameObject.AddComponent<_ai_behavior>();//addComponent
		InitMissionPara thePara = new InitMissionPara();
		thePara.initMission(adataManager);
		// This is the count that DeductAICommandCenterCount lowers, and reaching exactly zero can
		// end the battle in checkVictoryCondition.
		AICommanderCenterCount=thePara.getAICommandCenterCount();
		TimeLimit=thePara.getTimeLimit();
		MaterialGoal = thePara.getRsourceGoal();
		
		
		// Either source can set the flag, but MissionExtraObjectives is created only in the
		// dataManager branch below; MaterialGoal, which checkVictoryCondition compares against,
		// comes from InitMissionPara.
		if(TimeLimit>0 || MaterialGoal>0)
		{
			hasExtraObjectives=true;	
		}
		
		if(adataManager.getMissionResourcesGoal()>0 || adataManager.getMissionTimeLimit()>0 )
		{
			hasExtraObjectives=true;
			MissionExtraObjectives = new extraObjectives();
			// currentMaterial and chg_currentMaterial start equal, so FixedUpdate pushes a new
			// value to the objectives only after the counter moves.
			currentMaterial = FriendlyMaterial.getResources();//for objective material update
			chg_currentMaterial=currentMaterial;
			MissionExtraObjectives.PlayerResources=currentMaterial;//for objective material update
			MissionExtraObjectives.initObjectives(theGUIPlacement.getObjectiveGroup(),adataManager.getMissionResourcesGoal(),adataManager.getMissionTimeLimit());

		}
		
		// Without objectives the objective group stays in the scene, but every GUIElement under it
		// is disabled.
		if(!hasExtraObjectives)
		{
			GameObject objectiveGroup = theGUIPlacement.getObjectiveGroup();
			GUIElement [] aGUICollection = objectiveGroup.GetComponentsInChildren<GUIElement>();
			foreach(GUIElement element in aGUICollection)
			{
				element.enabled=false;
			}
		}
		
		aCamCtrl = new CameraCtrl();
		aCamCtrl.initCamCtrl(theGUIPlacement,aCamToggle);
		

		aIngamemsg = new InGameMsgs();
		aIngamemsg.init(theGUIPlacement.getIngameText());
		{
			randomBackground theMap = new randomBackground();
			theMap.instanceRandomBackground();//choose background map here
	
			anInitPhase = new initPhase();
			anInitPhase.initINITIALPHASE(theGUIPlacement.getInitGrp(),adataManager.getPlayerCommandCenterCount(),adataManager,theGUIPlacement.getInitArea());
	
			aTilePlacement = new TilePlacement();
			aTilePlacement.InitTilePlacement(adataManager);
	
			abuildingToggle = new buildingToggles();
			
			aMechMonitor = new OffensiveMonitor();
			abottomMenu = new bottomMenu();
			// The bottom menu is handed the tile placement, camera toggle, building toggles,
			// message display and this controller, sharing them with the battle loop.
			abottomMenu.initBottomMenu(theGUIPlacement,adataManager,aTilePlacement,aCamToggle,abuildingToggle,aIngamemsg,this);
			
			amissileTracking = new missileCamTracking();
			amissileTracking.initMissileCam(theGUIPlacement.getMissileTrackingFrame());
			
			// Buildable tiles are shown for the Init phase and hidden again when the init phase
			// completes in FixedUpdate.
			aTilePlacement.showBuildableTile(abuildingToggle.getFriendlyUnbuildablePosition());
			currentGameStatus = GameStatus.Init;
			avictoryStatus = VictoryStatus.None;
			aIngamemsg.PlaceCommandCenter();
	
			if(adataManager.checkMusicSetting()==true)
			{
				adataManager.TurnOnMusic();	
			}
	
			anOption = new OptionCtrl();
			anOption.initOption();

			//Start Won and Lost Stuff
			//The following are for win lost condition and fadeout scene ctrl
			aMissionResult = new CallMissionResultUI();
			// hasMissionResult makes the result board appear only once, and canfade holds back the
			// scene change until a touch on the board allows it.
			hasMissionResult = false;
			canfade=false;
			afade=new fadetoblack();
			incomingMissile = new soundPlayer();
			msgBeep = new soundPlayer();
			incomingMech = new soundPlayer();
			// Each sound source is looked up by object name, so the scene needs these three
			// objects with AudioSource components or Start throws.
			incomingMissile.assignSource(GameObject.Find("SoundSource_IncomingMissile").GetComponent<AudioSource>());
			incomingMech.assignSource(GameObject.Find("SoundSource_IncomingMech").GetComponent<AudioSource>());
			msgBeep.assignSource(GameObject.Find("SoundSource_msgbeep").GetComponent<AudioSource>());
		}

		// The tutorial component is added last and given this controller and the dataManager once
		// all helpers exist.
		if(adataManager.NeedTutorial==true)
		{
			gameObject.AddComponent<tut_battle>();
			tut_battle theCtrl = gameObject.GetComponent<tut_battle>();
			theCtrl.setGUI(this,adataManager);
		}
		//End Won and Lost Stuff
		
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// These two run on every step, paused or not, so options and timed messages keep working
		// after the outcome is decided.
		anOption.OptionRoutine();
		aIngamemsg.TimedMsgOperation();
		
		// A decided outcome forces Pause on every step, which keeps the Init and InProgress blocks
		// below from running.
		if(avictoryStatus != VictoryStatus.None)
		{
			currentGameStatus =GameStatus.Pause;
			// The reward is shown and added as RP only on the first step after a win, because
			// hasMissionResult blocks this branch afterwards.
			if(!hasMissionResult)
			{
				aMissionResult.CallMissionReultBoard();
				if(avictoryStatus==VictoryStatus.Win)
				{
					aMissionResult.showWining(adataManager.getMIssionReward());
					
					adataManager.addRP(adataManager.getMIssionReward());
				}
				else
				{
					aMissionResult.showFail();
				}
				
				hasMissionResult=true;
			}

			Vector3 ? atouchPoint =null;
			// Only a single touch in its Ended phase counts; two or more fingers are ignored.
			if(Input.touchCount==1)
			{
				Touch aTouch = Input.touches[0];
				if(aTouch.phase==TouchPhase.Ended)
				{
					atouchPoint =aTouch.position;
				}	
			}
			
			if(atouchPoint.HasValue)
			{
				Vector3 pos = atouchPoint.Value;
				// The board judges the touch position; once it returns true, canfade stays set for
				// the rest of the scene.
				bool isCanFade =aMissionResult.MissionBoardOperation(pos);
				if(isCanFade== true)
				{
					canfade=true;
				}
			}
			
		}

		// Each step advances the fade by one increment until it reports done, then chooses the
		// next scene.
		if(canfade==true)
		{
			if(afade.isFadingDone()==false)
			{
				afade.fadeToblackRoutine();	
			}
			else
			{
				
				// Example: with unlocked level 4, nextLvl is 5, so nothing is unlocked and the end
				// scene loads instead of the corridor. The flag unlocks once, though the steps go on
				// until the load takes effect.
				if(avictoryStatus==VictoryStatus.Win && !hasUnlocked)
				{
					hasUnlocked=true;
					int currentSlot = adataManager.CurrentSlot;
					int unlockedLvl = adataManager.getPlayerUnlockedLvl(currentSlot); 
					int nextLvl=unlockedLvl+1;
					if(nextLvl==5)
					{
						IsFinalLvl=true;
					}
					else if(nextLvl!=5)
					{
						// The current mission detail is set from the level value read after the
						// unlock.
						adataManager.UnlockPlayerLvl();	
						adataManager.setCurrentMissionDetail(adataManager.getPlayerUnlockedLvl(currentSlot));
					}
				}
				// A lost battle never sets IsFinalLvl, so it always returns to the corridor.
				if(IsFinalLvl==false)
				{
					LoadCorridor();
				}
				else
				{
					LoadFinalScene();
				}
				
			}

		}
		
		
		// The Init phase is held while the options menu is open.
		if(currentGameStatus == GameStatus.Init && !anOption.isOptionRunning() )
		{
			// With no init phase the state moves straight to InProgress and the step ends early,
			// so InProgress work starts on the next step.
			if(anInitPhase==null)
			{
				currentGameStatus = GameStatus.InProgress;
				return;// here cause some bug for tutorial phase 1, I added return here and tutorial works well
			}
			
			aCamCtrl.CameraPadControlOperationAndroid();
			
			anInitPhase.InitOperationAndroid();// use this
			
			// On completion the group is destroyed and the reference nulled; the InProgress block
			// below still runs in this same step because its check comes after.
			if(anInitPhase.isInitComplete()==true)
			{
				anInitPhase.killInitGroup();
				anInitPhase = null;
				currentGameStatus = GameStatus.InProgress;
				aCamToggle.setDefaultCamera();
				aTilePlacement.HideAllTiles();
				aIngamemsg.ClearText();
			}
		}

		if(currentGameStatus == GameStatus.InProgress && !anOption.isOptionRunning())
		{
			aCamCtrl.CameraPadControlOperationAndroid();
			// The victory check runs before the material refresh below, so it compares the
			// currentMaterial taken on an earlier step or touch.
			checkVictoryCondition();
			amissileTracking.missileCamTrackingOperation();
			FriendlyMaterial.ResourceOperation();
			FriendlyEnergy.ResourceOperation();

			if(hasExtraObjectives==true)
			{
				currentMaterial = FriendlyMaterial.getResources();//for objective material update
				// PlayerResources is written only when the counter changed, tracked through
				// chg_currentMaterial.
				if(chg_currentMaterial!=currentMaterial)//for objective material update
				{//for objective material update
					chg_currentMaterial=currentMaterial;//for objective material update
					MissionExtraObjectives.PlayerResources=currentMaterial;//for objective material update
				}//for objective material update
				MissionExtraObjectives.TimeOperation();//for objective material update
				MissionExtraObjectives.UpdateObjectives();//for objective material update
			}
			//Touch Stuff
			Vector3 ? atouchPoint =null;
			if(Input.touchCount==1 && Input.touches[0].phase==TouchPhase.Ended)
			{
				Touch aTouch = Input.touches[0];
				atouchPoint=aTouch.position;	
			}
			
			if(atouchPoint.HasValue)
			{
				Vector3 pos = atouchPoint.Value;	
				// While the bottom menu has an operation in progress, the touch reaches only the
				// menu and the objectives, not the camera toggle.
				if(abottomMenu.HasOnGoingOperation()==false)
				{
					aCamToggle.CamOperation(pos);
				}
				abottomMenu.Btm_MenuOperation(pos);
				if(hasExtraObjectives==true)
				{
					ExtraObjective(pos);
				}
			}
		}
	}
	
	/// <summary>
	/// Passes the touch to the objectives, then refreshes currentMaterial so the next victory check
	/// reads the counter's latest value.
	/// </summary>
	void ExtraObjective(Vector3 apos)//for objective material update
	{
		MissionExtraObjectives.ObjectiveOperation(apos);
		currentMaterial = FriendlyMaterial.getResources();//for objective material update
	}
	

	
	//Start Won Lost stuff
	void LoadCorridor()
	{
		Application.LoadLevel("corridor");	
		
	}
	void LoadFinalScene()
	{
		Application.LoadLevel("endScene");	
		
	}
	//End Won Lost stuff
	
	//GUI Interface 

	public void AddFriendlyEnergyAmount(int amount)
	{
		// Each of these eight wrappers forwards the amount unchanged to one ResourceCounter
		// method; how add amounts and capacity affect the stored value is decided there.
		FriendlyEnergy.IncreaseAddAmount(amount);
	}
	public void SubtractFriendlyEnergyAmount(int amount)
	{
		FriendlyEnergy.DecreaseAddAmount(amount);
	}
	public void AddFriendlyEnergyCap(int amount)
	{
		FriendlyEnergy.IncreaseCapacity(amount);
	}
	public void SubtractFriendlyEnergyCap(int amount)
	{
		FriendlyEnergy.DecreaseCapacity(amount);
	}
	
	public void AddFriendlyMaterialAmount(int amount)
	{
		FriendlyMaterial.IncreaseAddAmount(amount);
	}
	public void SubtractFriendlyMaterialAmount(int amount)
	{
		FriendlyMaterial.DecreaseAddAmount(amount);
	}
	public void AddFriendlyMaterialCap(int amount)
	{
		FriendlyMaterial.IncreaseCapacity(amount);
	}
	public void SubtractFriendlyMaterialCap(int amount)
	{
		FriendlyMaterial.DecreaseCapacity(amount);
	}
	
	//Resources Withdrawal From Menu Operation
	public int getCurrentMaterial()
	{
		return FriendlyMaterial.getResources();
	}
	public int getCurrentEnergy()
	{
		return FriendlyEnergy.getResources();	
	}
	
	public bool DeductCurrentMaterial(int amount)
	{
		// The bool result comes straight from DeductResource on the matching counter.
		return FriendlyMaterial.DeductResource(amount);
	}
	public bool DeductCurrentEnergy(int amount)
	{
		return FriendlyEnergy.DeductResource(amount);
	}
	
	//GameMode Access for behaviour Script
	public GameStatus getGameStatus()
	{
		// Reads the current phase, which becomes Pause once the outcome is decided.
		return currentGameStatus;
	}
	
	//Victory and Lost Condition
	
	public void DeductFriendCommandCenterCount()
	{
		// No lower bound is kept; only a value of exactly zero is treated as a loss.
		FriendlyCommandCenterCount--;
	}
	public void DeductAICommandCenterCount()
	{
		// Like the friendly count, only exactly zero is tested for the AI side.
		AICommanderCenterCount--;
	}
	
	void checkVictoryCondition()
	{
		// Later assignments override earlier ones within a call. With no extra objectives and both
		// counts at zero in the same check, the result is Win.
		if(FriendlyCommandCenterCount==0)
		{
			avictoryStatus=VictoryStatus.Lost;
		}
		if(AICommanderCenterCount==0 && hasExtraObjectives==false)
		{
			avictoryStatus=VictoryStatus.Win;
		}
		// Without extra objectives, only the two command center counts decide the outcome.
		if(hasExtraObjectives==false)
		{
			return;	
		}
		if(hasExtraObjectives==true)
		{
			// A resource goal with no time limit wins as soon as currentMaterial reaches
			// MaterialGoal; destroying the AI command centers does not win in that case.
			if( MissionExtraObjectives.HasResourceGoal()==true && MissionExtraObjectives.HasTimeLimit()==false 
			   && currentMaterial >= MaterialGoal)
			{
				avictoryStatus = VictoryStatus.Win;	
			}
			// With a time limit, time up sets Lost unless a later test in this block sets Win.
			if(MissionExtraObjectives.HasTimeLimit()==true)
			{
				if(MissionExtraObjectives.iSTimeUp()==true)
				{
					avictoryStatus=VictoryStatus.Lost;
				}
				if(AICommanderCenterCount==0 && MissionExtraObjectives.HasResourceGoal() == false)
				{
					avictoryStatus=VictoryStatus.Win;
				}
				if(MissionExtraObjectives.HasResourceGoal()==true)
				{
					// Example: with goal 500, time up and exactly 500 material, Lost is set here
					// and then Win below, so reaching the goal exactly still wins.
					if(currentMaterial<= MaterialGoal && MissionExtraObjectives.iSTimeUp()==true)
					{
						avictoryStatus=VictoryStatus.Lost;	
					}
					if(currentMaterial>=MaterialGoal)
					{
						avictoryStatus=VictoryStatus.Win;	
					}
				}
				
			}
		}
	
	}
	
	public bool isPlayerUnderAttack
	{
		get{ return isUnderAttack;}
		set{ isUnderAttack=value;}
	}
	
	public dataManager getDataManager()
	{
		return adataManager;	
	}
	
	
	public Side getCamSide()
	{
		return aCamToggle.getCamSide();
	}
	
	public void IncomingMissileMsg()//Incoming Msg ctrl
	{
		// The sound plays only when FX sound is enabled, but the message is shown either way; the
		// methods below follow the same pattern.
		if(adataManager.checkFXSoundSetting()==true)
		{
			incomingMissile.playAudio();	
		}
		
		aIngamemsg.IncomingMissile();
	}
	
	public void IncomingMechMsg()//Incoming Msg ctrl
	{
		if(adataManager.checkFXSoundSetting()==true)
		{
			incomingMech.playAudio();	
		}
		aIngamemsg.IncomingMech();
	}
	
	public OffensiveMonitor getMechMonitor()
	{
		return aMechMonitor;	
	}
	public void DeductAwayMechCount()
	{
		aMechMonitor.deductLaunchingCount();
	}
	
	public void showExistingMechOperation()
	{
		aIngamemsg.NoOffensiveOperation();
	}
	
	public void MechDeploymentNotification()
	{
		if(adataManager.checkFXSoundSetting()==true)
		{
			msgBeep.playAudio();	
		}
		aIngamemsg.MechAboutToDeploy();
		// Mech tracking in the bottom menu starts together with the notice.
		abottomMenu.StartTrackingMech();
	}
	
	public void setGameStatus(GameStatus astatus)
	{
		currentGameStatus = astatus;	
	}
	
	public Battle_Bottom_ButtonStatus getBottomButtonStatus()
	{
		return abottomMenu.getBottomButton();

	}
	
	public int getPlayerCommandCenterCount()
	{
		return FriendlyCommandCenterCount;
	}
	
	public MenuToggle getBtmToggleStatus()
	{
		return abottomMenu.getcurrenMenuToggleStatus();
	}
	
	public bool isCameraPadOn()
	{
		return aCamCtrl.isPadOn();	
	}
	
	public battleGUICollections getCurrentCollection()
	{
		return aCollection;	
	}
	

	//For tutorial Purpose
	public void setFriendCommandCenterCount(int count)
	{
		// Nothing else in this class raises the friendly count from its default of zero, and the
		// victory check treats zero during InProgress as Lost, so a nonzero count has to arrive
		// through here before InProgress.
		FriendlyCommandCenterCount=count;	
	}
	//End For tutorial Purpose
	
	public void FriendCommandCenterDestroyed()
	{
		aIngamemsg.FriendCommandCenterDestroyed();
		if(adataManager.checkFXSoundSetting()==true)
		{
			msgBeep.playAudio();	
		}
	}
	public void AIbuildingDestroyed()
	{
		aIngamemsg.EnemybldDestroyed();
		if(adataManager.checkFXSoundSetting()==true)
		{
			msgBeep.playAudio();	
		}
	}
	
	//MissileCam
	public void TurnOnMissileTrackinCam()
	{
		amissileTracking.turnOnCamTracking();
	}
	public void SetMissileTrackingTarget(GameObject atarget)
	{
		amissileTracking.setTrackingTarget(atarget);
	}
	public void setMissileTrackingPos(Vector3 apos)
	{
		amissileTracking.setStartingPos(apos);
	}
	public bool isMissileCamOn()
	{
		return amissileTracking.IsTrackingCameraOn();
	}
	//MissleCam
	
	public void EndOfAIInvasion()
	{
		
		if(adataManager.checkFXSoundSetting()==true)
		{
			msgBeep.playAudio();	
		}
		aIngamemsg.EndOfAIMechAtk();
	}
	
	//Private variable Start
	GameStatus currentGameStatus;
	/// <summary>
	/// None means undecided; any other value pauses the battle and brings up the result board.
	/// </summary>
	enum VictoryStatus
	{
		None=0,
		Win,
		Lost
		
	}
	VictoryStatus avictoryStatus;
	dataManager adataManager;
	ResourceCounter FriendlyMaterial;
	ResourceCounter FriendlyEnergy;
	CameraToggle aCamToggle;
	extraObjectives MissionExtraObjectives;
	InGameMsgs aIngamemsg;
	initPhase anInitPhase;
	TilePlacement aTilePlacement;
	buildingToggles abuildingToggle;
	bottomMenu abottomMenu;
	OptionCtrl anOption;
	
	//Start Won and Lost stuff
	CallMissionResultUI aMissionResult;
	fadetoblack afade;
	soundPlayer incomingMissile;
	soundPlayer incomingMech;
	soundPlayer msgBeep;
	//End Won and Lost stuff
	
	OffensiveMonitor aMechMonitor;
	CameraCtrl aCamCtrl;
	
	battleGUICollections aCollection; //for Lag Testing
	missileCamTracking amissileTracking;
	
	int AICommanderCenterCount;
	int FriendlyCommandCenterCount;
	
	int MaterialGoal;
	int currentMaterial;
	/// <summary>
	/// Last material value sent to the objectives, compared with currentMaterial to skip unchanged
	/// updates.
	/// </summary>
	int chg_currentMaterial;
	float TimeLimit;
	
	//Boolean
	bool hasExtraObjectives;
	bool isOnBuildingOpertion;
	bool isUnderAttack;
	//Start Won and Lost stuff
	bool hasMissionResult;
	bool canfade;
	//End Won and Lost stuff
	
	bool IsFinalLvl;
	bool hasUnlocked;
	//Private variable End
}
