using UnityEngine;
/// <summary>
/// Bottom menu.
/// A class that control whole bottom menu operation
/// </summary>
public class bottomMenu{

	private Battle_BldMenu_Status previousBldmnu;
	private OffensvieType previousOffensiveType;
	private MenuToggle aMenuToggle;		// Open/Close this menu
	/// <summary>
	/// Holds the toggle state last acted on; comparing it with aMenuToggle makes the open or close
	/// work run once per change rather than every call.
	/// </summary>
	private MenuToggle chg_aMenuToggle;	// A temprary variable to determine whether the toggle player press different from previous
	private GUITexture btmMenuToggle;	// gui texture that like a button to open/close the menu
	private GUITexture btn_buildBuilding; // button to start to build building
	private GUITexture btn_buildMech; // button to start to build mechbay
	private GUITexture btn_MissileAtk; // button to launch missile
	private GUITexture btn_MechAtk;		//button to launch friendly mechs
	private buildMenu anewBldMenu;	// build menu class
	private TilePlacement anewtileplacement;	// tileplacement class
	private buildingToggles anewBldToggle;		// buildingtoggle class
	private CameraToggle acamtoggle;			// cameratoggle class
	private InGameMsgs aMsg;		// ingame message
	private _battleCtrl_mk2 aBattleControl; //battle controller
	private OffensiveManager anOffensiveManager;
	private Vector3 currentCamPosition;		// current position of camera

	private soundPlayer slideSound;			// The menu is animated using the Animation component. So it will play aniamtion but no sound. just add a sound player component
	private soundPlayer btnSound;			// Play button sound for button
	private soundPlayer errSound;			// play error sound, for error message
	private dataManager adatamanager;		// data manager to determine whether player mute the sfx.

	/// <summary>
	/// Set while a build or launch is chosen and cleared when the menu closes or the choice returns
	/// to none.
	/// </summary>
	private bool hasOnGoingOperation;		// determine whether player is doing building or launching actions

	private OffensiveMonitor aMechMonitor;	// offensivemonitor class to aid.

	public bottomMenu ()
	{
	}
	/// <summary>
	/// Inits the bottom menu.
	/// </summary>
	/// <param name="aplacement">Aplacement.</param>
	/// <param name="amanager">Amanager.</param>
	/// <param name="atile">Atile.</param>
	/// <param name="acam">Acam.</param>
	/// <param name="abldtoggle">Abldtoggle.</param>
	/// <param name="aingameMsg">Aingame message.</param>
	/// <param name="abattleCtrl">Abattle control.</param>
	public void initBottomMenu(_battleGUIPlacement aplacement,dataManager amanager, TilePlacement atile, CameraToggle acam, buildingToggles abldtoggle,InGameMsgs aingameMsg,_battleCtrl_mk2 abattleCtrl)
	{
		// Everything will initlized at the beginning
		btmMenuToggle = aplacement.getBtmUIToggle();
		btn_buildBuilding = aplacement.getBtnBuildBuilding();
		btn_buildMech = aplacement.getBtnBuildMech();
		btn_MissileAtk = aplacement.getBtnAttack();
		btn_MechAtk = aplacement.getBtnLaunch();
		aMenuToggle = MenuToggle.Close;
		chg_aMenuToggle = MenuToggle.Close;

		anewBldMenu = new buildMenu();
		anewBldMenu.initbldMenu(aplacement,amanager,acam,atile,abldtoggle,aingameMsg);

		anOffensiveManager = new OffensiveManager();
		anOffensiveManager.initOffensiveManager(aplacement,atile,abldtoggle,acam,aingameMsg,abattleCtrl);
		aMechMonitor = abattleCtrl.getMechMonitor();
		// The monitor and the offensive manager are wired to each other, and the monitor is told
		// it acts for the player side.
		aMechMonitor.setOffensiveManager(ref anOffensiveManager);
		aMechMonitor.setSide(Side.Player);
		anOffensiveManager.setMonitor(aMechMonitor);
	
		anewtileplacement = atile;
		anewBldToggle = abldtoggle;
		acamtoggle = acam;
		aMsg = aingameMsg;
		aBattleControl = abattleCtrl;
		adatamanager = amanager;

		previousBldmnu = Battle_BldMenu_Status.None;

		previousOffensiveType = OffensvieType.none;


		slideSound = new soundPlayer();
		slideSound.assignSource(GameObject.Find("SoundSource_slide").GetComponent<AudioSource>());
		btnSound = new soundPlayer();
		btnSound.assignSource(GameObject.Find("SoundSource_button").GetComponent<AudioSource>());
		errSound = new soundPlayer();
		errSound.assignSource(GameObject.Find("SoundSource_error").GetComponent<AudioSource>());
		// Buttons start hidden to match the Close state set above, so the first change test sees
		// no difference.
		hideBtmBtns();
	}
	/// <summary>
	/// Determine whether there is ongoing operation.
	/// </summary>
	/// <returns><c>true</c>, if on going operation was hased, <c>false</c> otherwise.</returns>
	public bool HasOnGoingOperation()
	{
		return hasOnGoingOperation;
	}
	/// <summary>
	/// Btm_s the menu operation.
	/// </summary>
	/// <param name="aposition">Aposition.</param>
	public void Btm_MenuOperation(Vector3 aposition)
	{
		//Happens when player press the toggle
		if(btmMenuToggle.HitTest(aposition ))
		{
			switch(aMenuToggle)
			{
			case MenuToggle.Open:
				aMenuToggle = MenuToggle.Close;
				break;
			case MenuToggle.Close:
				aMenuToggle = MenuToggle.Open;
				break;
			}
			playSlideSound();
		}

		// if the status changed happen
		if(chg_aMenuToggle != aMenuToggle)
		{
			chg_aMenuToggle = aMenuToggle;
			// Colours are reset before either branch so no highlight survives a change of menu
			// state.
			fadeall();
			// open menu i.e. show buttons
			if(aMenuToggle == MenuToggle.Open)
			{
				showBtmBtns();
				
				
			}
			// close menu, i.e. hide buttons
			else if (aMenuToggle == MenuToggle.Close)
			{
				hideBtmBtns();
				// Clearing both selections and both "previous" copies here means reopening the
				// menu starts with nothing chosen and no change detected.
				anewBldMenu.BuildingOrMech = Battle_BldMenu_Status.None;
				previousBldmnu = Battle_BldMenu_Status.None;
				anOffensiveManager.AttackWith =  OffensvieType.none;
				// The change check below is skipped while closed, so a chosen attack is cancelled here.
				if(previousOffensiveType != OffensvieType.none)
				{
					previousOffensiveType = OffensvieType.none;
					anOffensiveManager.cancelMechLaunch();
					anOffensiveManager.CancelAttack();
				}
				hasOnGoingOperation = false;
				// Runs after the selections are cleared so closeBuildMenu sees both as none and
				// restores the default camera.
				closeBuildMenu();
				
			}
		}
		// if the toggle open the operation menu, then start working.
		if(aMenuToggle == MenuToggle.Close)
			return;
		// If player press for building a building button
		if(btn_buildBuilding.HitTest(aposition))
		{
			playBtnSound();
			anewBldMenu.BuildingOrMech = Battle_BldMenu_Status.Building;
			anOffensiveManager.AttackWith = OffensvieType.none;
			hasOnGoingOperation = true;
			BuildingFade();
			anOffensiveManager.StopTracking();
		}
		// If the player press for building a mechbay button
		if(btn_buildMech.HitTest( aposition))
		{
			playBtnSound();
			anewBldMenu.BuildingOrMech = Battle_BldMenu_Status.Mech;
			anOffensiveManager.AttackWith = OffensvieType.none;
			hasOnGoingOperation = true;
			MechBuildFade();
			anOffensiveManager.StopTracking();
		}
		// If the player press for the missile attack button.
		if(btn_MissileAtk.HitTest(aposition))
		{
			// can't launch attack if none of the mechs are on AFK, DRIVE or BATTLE
			if(!aMechMonitor.CanILaunch())
			{
				aBattleControl.showExistingMechOperation();
				if(adatamanager.checkFXSoundSetting())
				{
					errSound.playAudio();
				}
				return;
			}
			// can't launch attack if the base are under attack.
			if(aBattleControl.isPlayerUnderAttack)
			{
				aMsg.UnderAttack();
				if(adatamanager.checkFXSoundSetting())
				{
					errSound.playAudio();
				}
				return;
			}
			// Choosing an attack clears the build choice so only one action is ever highlighted
			// and active.
			anewBldMenu.BuildingOrMech = Battle_BldMenu_Status.None;
			anOffensiveManager.AttackWith = OffensvieType.Missile;
			anewBldToggle.ShowAllAttackableOffensive();
			playBtnSound();
			MissileAtkFade();
			hasOnGoingOperation = true;
			anOffensiveManager.StopTracking();
		}
		// If the player press for the mech launch
		if(btn_MechAtk.HitTest(aposition))
		{
			if(!aMechMonitor.CanILaunch())
			{
				aBattleControl.showExistingMechOperation();
				if(adatamanager.checkFXSoundSetting())
				{
					errSound.playAudio();
				}
				return;
			}
			if(aBattleControl.isPlayerUnderAttack)
			{
				aMsg.UnderAttack();
				if(adatamanager.checkFXSoundSetting())
				{
					errSound.playAudio();
				}
				return;
			}
			playBtnSound();
			anewBldMenu.BuildingOrMech = Battle_BldMenu_Status.None;
			anOffensiveManager.AttackWith = OffensvieType.Mech;
			// A press on more than one button in one call is not excluded; the last matching block
			// sets the final state.
			anewBldToggle.ShowAllLaunchableMechbay();
			hasOnGoingOperation = true;
			MechAtkFade();
			anOffensiveManager.StopTracking();
		}
		// If player select the cancel option
		if(previousOffensiveType!= anOffensiveManager.AttackWith)
		{
			previousOffensiveType = anOffensiveManager.AttackWith;
			if(anOffensiveManager.AttackWith == OffensvieType.none)
			{
				anOffensiveManager.cancelMechLaunch();
				anOffensiveManager.CancelAttack();
				if(anewBldMenu.BuildingOrMech == Battle_BldMenu_Status.None)
				{
					hasOnGoingOperation = false;
					fadeall();
				}
			}
		}

		// The build menu may change BuildingOrMech itself, so the change check below must run
		// after this call.
		anewBldMenu.bldMenuOperation(aposition);
		// If player select another different option
		if(previousBldmnu != anewBldMenu.BuildingOrMech)
		{
			previousBldmnu = anewBldMenu.BuildingOrMech;
			if(anewBldMenu.BuildingOrMech != Battle_BldMenu_Status.None)
			{
				// The view switches to the building camera whenever a build choice becomes active.
				acamtoggle.setBuildingCamera(false);
			}
			// Hide All the tile
			anewtileplacement.HideAllTiles();
			// Checking 
			switch(anewBldMenu.BuildingOrMech)
			{
			case Battle_BldMenu_Status.Building:

				// The unbuildable positions go in as red and every other default position shows
				// green.
				anewtileplacement.showBuildableTile(anewBldToggle.getFriendlyUnbuildablePosition());
				aMsg.SelectLocation();
				BuildingFade();
				break;
			case Battle_BldMenu_Status.Mech:
				anewBldToggle.ShowAllBuildableMechbay();
				anewtileplacement.showBuildableMechbayTile(anewBldToggle.getCurrentBuildingPositions());
				aMsg.SelectMby();
				MechBuildFade();
				break;
			case Battle_BldMenu_Status.None:
				hasOnGoingOperation = false;
				closeBuildMenu();
				// Highlights are reset only when no attack is chosen, so switching from a build to
				// an attack keeps the attack button highlighted.
				if(anOffensiveManager.AttackWith == OffensvieType.none)
				{
					fadeall();
				}
				break;
			}
		}

		// Runs on every call while the menu is open, after both selection updates, so it sees the
		// current attack choice.
		anOffensiveManager.OffensiveOperation(aposition);
	}
	/// <summary>
	/// Fadeall.
	/// </summary>
	void fadeall()
	{
		// Colour values are RGBA; 0.15 alpha marks an unselected button and 0.5 in the highlight
		// methods marks the chosen one.
		Vector4 bttn_normal = new Vector4 (0.5f,0.5f,0.5f,0.15f);
		btn_buildBuilding.color = bttn_normal;
		btn_buildMech.color = bttn_normal;
		btn_MissileAtk.color = bttn_normal;
		btn_MechAtk.color = bttn_normal;
	}
	/// <summary>
	/// Buildings the fade.
	/// </summary>
	void BuildingFade()
	{
		Vector4 bttn_normal = new Vector4 (0.5f,0.5f,0.5f,0.15f);
		Vector4 bttn_highlight = new Vector4 (0.5f,0.5f,0.5f,0.5f);
		btn_buildBuilding.color = bttn_highlight;
		btn_buildMech.color = bttn_normal;
		btn_MechAtk.color = bttn_normal;
		btn_MissileAtk.color = bttn_normal;
	}
	/// <summary>
	/// Mechs the build fade.
	/// </summary>
	void MechBuildFade()
	{
		Vector4 bttn_normal = new Vector4 (0.5f,0.5f,0.5f,0.15f);
		Vector4 bttn_highlight = new Vector4 (0.5f,0.5f,0.5f,0.5f);
		btn_buildBuilding.color = bttn_normal;
		btn_buildMech.color = bttn_highlight;
		btn_MissileAtk.color = bttn_normal;
		btn_MechAtk.color = bttn_normal;
	}
	/// <summary>
	/// Mechs the atk fade.
	/// </summary>
	void MechAtkFade()
	{
		Vector4 bttn_normal = new Vector4 (0.5f,0.5f,0.5f,0.15f);
		Vector4 bttn_highlight = new Vector4 (0.5f,0.5f,0.5f,0.5f);
		btn_buildBuilding.color = bttn_normal;
		btn_buildMech.color = bttn_normal;
		btn_MissileAtk.color = bttn_normal;
		btn_MechAtk.color = bttn_highlight;
	}
	/// <summary>
	/// Missiles the atk fade.
	/// </summary>
	void MissileAtkFade()
	{
		Vector4 bttn_normal = new Vector4 (0.5f,0.5f,0.5f,0.15f);
		Vector4 bttn_highlight = new Vector4 (0.5f,0.5f,0.5f,0.5f);
		btn_buildBuilding.color = bttn_normal;
		btn_buildMech.color = bttn_normal;
		btn_MissileAtk.color = bttn_highlight;
		btn_MechAtk.color = bttn_normal;
	}
	/// <summary>
	/// Plaies the slide sound.
	/// </summary>
	void playSlideSound()
	{
		// Sounds play only when the effects setting is on.
		if(!adatamanager.checkFXSoundSetting())
			return;
		slideSound.playAudio();
	}
	/// <summary>
	/// Plaies the button sound.
	/// </summary>
	void playBtnSound()
	{
		if(!adatamanager.checkFXSoundSetting())
			return;
		btnSound.playAudio();
	}
	/// <summary>
	/// Closes the build menu.
	/// </summary>
	void closeBuildMenu()
	{
		anewtileplacement.HideAllTiles();
		// The camera returns to default only when neither a build nor an attack is chosen.
		if(anewBldMenu.BuildingOrMech == Battle_BldMenu_Status.None && anOffensiveManager.AttackWith == OffensvieType.none)
		{
			acamtoggle.setDefaultCamera();
		}
		// A zero position is passed so the build menu can update its own state with no real press.
		anewBldMenu.bldMenuOperation(Vector3.zero);
	}
	/// <summary>
	/// Hides the BTM buttons.
	/// </summary>
	void hideBtmBtns()
	{
		btn_buildBuilding.gameObject.SetActive(false);
		btn_buildMech.gameObject.SetActive(false);
		btn_MissileAtk.gameObject.SetActive(false);
		btn_MechAtk.gameObject.SetActive(false);
	}
	/// <summary>
	/// Shows the BTM buttons.
	/// </summary>
	void showBtmBtns()
	{
		btn_buildBuilding.gameObject.SetActive(true);
		btn_buildMech.gameObject.SetActive(true);
		btn_MissileAtk.gameObject.SetActive(true);
		btn_MechAtk.gameObject.SetActive(true);
	}
	/// <summary>
	/// Gets the battle control.
	/// </summary>
	/// <returns>The battle control.</returns>
	public  _battleCtrl_mk2  getBattleControl()
	{
		return aBattleControl;
	}
	/// <summary>
	/// Starts the tracking mech.
	/// </summary>
	public void StartTrackingMech()
	{
		// Don't do tracking if the current menu is bldmenu or offensive menu
		if(anewBldMenu.BuildingOrMech != Battle_BldMenu_Status.None || anOffensiveManager.AttackWith != OffensvieType.none)
			return;
		anOffensiveManager.StartingTracking();
	}
	/// <summary>
	/// Gets the current menu toggle status.
	/// </summary>
	/// <returns>The currenMenu toggle status.</returns>
	public MenuToggle getcurrenMenuToggleStatus()
	{
		return aMenuToggle;
	}
	/// <summary>
	/// Gets the bottom button
	/// This will return the current button in selection in the black board. used for inGameKeyboard
	/// </summary>
	/// <returns>The bottom button.</returns>
	public Battle_Bottom_ButtonStatus getBottomButton()
	{
		Battle_Bottom_ButtonStatus btmstat = Battle_Bottom_ButtonStatus.None;
		switch(anewBldMenu.BuildingOrMech)
		{
		case Battle_BldMenu_Status.Building:
			btmstat = Battle_Bottom_ButtonStatus.BuildBuilding;
			break;
		case Battle_BldMenu_Status.Mech:
			btmstat = Battle_Bottom_ButtonStatus.BuildMech;
			break;
		}
		// Checked after the build choice, so an attack choice wins if both are set.
		switch(anOffensiveManager.AttackWith)
		{
		case OffensvieType.Mech:
			btmstat = Battle_Bottom_ButtonStatus.Launch;
			break;
		case OffensvieType.Missile:
			btmstat = Battle_Bottom_ButtonStatus.Attack;
			break;
		}
		return btmstat;
	}
}
