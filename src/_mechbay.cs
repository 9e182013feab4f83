/*
 * Drives a mech selection screen: at start it binds GUI elements found by name in the scene, lays
 * them out as fractions of the screen size, and loads the mechs of the current class from a data
 * manager. Each frame, Update reads one touch and changes the class, selection, info-panel or
 * message-box state. It then compares that state with its chg_ copies and refreshes thumbnails,
 * locks, name, description and the 3D model only when something differs. A locked mech is bought
 * through a message box that checkRP opens and messageBoxOperation closes, deducting RP and
 * unlocking through the data manager. When the data manager asks for a tutorial, Start hands its
 * references to a tut_mechbay component and disables itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class _mechbay : MonoBehaviour {

	#region -- Variable Decleration -- 

	/// <summary>
	/// Final choice from the two mission buttons; any value but None makes the end of Update load a
	/// scene.
	/// </summary>
	private enum btnAction {
		MissionBriefing,
		StartMission,
		None
	}

	private enum infopaneStatus {
		Open,
		Close
	}

	/// <summary>
	/// Pending choice in the message box; messageBoxOperation acts on Buy or Cancel and resets it
	/// to None, while None leaves the box open.
	/// </summary>
	private enum msgboxAction{
		Buy,
		Cancel,
		None
	}

	/// <summary>
	/// Pause while the options overlay runs; Update then returns before input and refreshes, so the
	/// screen is frozen.
	/// </summary>
	private SceneStatus CurrentStatus;
	private MechTypeList currentMechType;
	/// <summary>
	/// Holds the class last applied; when currentMechType differs from it, Update reloads the list,
	/// thumbnails and model.
	/// </summary>
	private MechTypeList chg_mechType;

	/// <summary>
	/// Sorted by name in Start so that thumbnail slot i, lock slot i and mechlist[i] all describe
	/// the same mech.
	/// </summary>
	private List<GUITexture> gui_mechthumbnails;
	private List<GUITexture> gui_mechlocks;
	private List<bool> avaiblemechthumbnails;
	private List<Texture> MechTypeTexture;

	private GUITexture gui_btn_leftscroll;
	private GUITexture gui_btn_rightscroll;
	private GUITexture gui_MechType;
	private GUITexture gui_btn_unlockmech;
	private GUITexture gui_btn_mechinfotoggle;
	private GUITexture gui_mechdescriptionframe;
	private GUITexture gui_rpframe;
	private GUITexture gui_mechframe;
	private GUITexture gui_msgboxtitleframe;
	private GUITexture gui_mechnameframe;
	private GUITexture gui_btn_missionbriefing;
	private GUITexture gui_btn_startmission;

	private GUIText gui_rpvalue;
	private GUIText gui_mechdescription;
	private GUIText gui_mechname;
	private GUIText gui_unlockcost;

	private Transform spawnPoint;

	/// <summary>
	/// Only the mechs of currentMechType, in the data manager's order; rebuilt by getMechList.
	/// </summary>
	private List<MechInfo> mechlist;
	
	private infopaneStatus currentinfopanel;
	/// <summary>
	/// Last applied panel state; Update shows or hides the description frame only when
	/// currentinfopanel differs from it.
	/// </summary>
	private infopaneStatus chg_currentinfopanel;

	private msgboxAction amsgboxAction;

	/* MessageBox Decleration */
	private GameObject gui_msgbox;
	private GUIText gui_msgtext;
	private GUIText gui_msgtitle;
	private GUITexture gui_btn_confirm;
	private GUITexture gui_btn_cancel;
	private GUITexture gui_btn_ok;

	private string str_msgtxt;
	private string str_msgtitle;

	/// <summary>
	/// False from checkRP until a Buy or Cancel is handled; while it is false and the box is
	/// active, Update calls messageBoxOperation every frame.
	/// </summary>
	private bool hasMadeDecision;
	/// <summary>
	/// Remembers that the box should be visible, so Update can hide it under the options overlay
	/// and bring it back afterwards.
	/// </summary>
	private bool MsgboxIsOn;

	private bool isLocked;
	private soundPlayer btnSound;
	private GameObject loadedMechModel;

	/// <summary>
	/// Index into mechlist and into the thumbnail and lock slots.
	/// </summary>
	private int chosenmechindex;
	private int chg_chosenmechindex;

	private dataManager adatamanager;
	private MechInfo[] avaibleMech;
	private OptionCtrl Options;
	private btnAction aFinalDecision = btnAction.None;
	#endregion


	// Use this for initialization
	void Start () {

		amsgboxAction = msgboxAction.None;

		gui_mechthumbnails = new List<GUITexture> ();
		gui_mechlocks = new List<GUITexture> ();
		mechlist = new List<MechInfo>();

		chosenmechindex = 0;
		// -1 never equals a valid index, so the first Update runs the selection refresh, which
		// also fills in the name that Start leaves empty.
		chg_chosenmechindex = -1;
		
		currentinfopanel = infopaneStatus.Open;
		chg_currentinfopanel = infopaneStatus.Open;

		/* Load MechType Texture */
		MechTypeTexture = new List<Texture>();
		// Load order gives Scout, assault and siege the indices 0, 1 and 2; Update picks one with
		// (int)currentMechType, so the enum values must match this order.
		string[] mechtypelist = {"Textures/gui_mechtype_ScoutMech",
			"Textures/gui_mechtype_assaultMech",
			"Textures/gui_mechtype_siegeMech"};

		for(int i=0;i<mechtypelist.Length;i++){
			MechTypeTexture.Add(Resources.Load(mechtypelist[i], typeof(Texture)) as Texture);
		}

		#region -- Find GUITexture Components --

		// Elements are matched by exact name, thumbnails and locks by substring. FindObjectsOfType
		// returns only active objects, so the message box must be active in the scene at load; it
		// is hidden only after guiMessageBox has sized it.
		Transform[] sceneTransforms = FindObjectsOfType (typeof(Transform)) as Transform[];
		currentMechType = MechTypeList.Scout;
		chg_mechType = currentMechType;

		foreach (Transform element in sceneTransforms) {

			if(element.name == "gui_mbay_L_scroll")
				gui_btn_leftscroll = element.guiTexture;

			if (element.name == "gui_mbay_R_scroll")
								gui_btn_rightscroll = element.guiTexture;
						
			if (element.name == "gui_mechtype"){
				gui_MechType = element.guiTexture;
				// The icon starts on texture 0 to match currentMechType, which is set to Scout
				// above.
				gui_MechType.texture = MechTypeTexture[0];
			}
						

			if (element.name == "gui_unlockbtn")
				gui_btn_unlockmech = element.guiTexture;

			if (element.name == "gui_mechinformationtoggle")
				gui_btn_mechinfotoggle = element.guiTexture;

			if (element.name == "gui_rpvalue")
				gui_rpvalue = element.guiText;

			if (element.name == "gui_mechdescriptiontext")
				gui_mechdescription = element.guiText;

			if(element.name == "gui_mechname")
				gui_mechname = element.guiText;

			if (element.name == "gui_unlockcostvalue")
						gui_unlockcost = element.guiText;

			if (element.name == "gui_mechdescriptionframe")
				gui_mechdescriptionframe = element.guiTexture;
			
						
			// Any name containing this text is added in scan order; the sort below fixes that
			// order.
			if (element.name.Contains ("gui_mechthumnail"))
					gui_mechthumbnails.Add (element.guiTexture);

			if (element.name.Contains ("gui_lock"))
					gui_mechlocks.Add (element.guiTexture);

			// Start calls into adatamanager right after the scan, so the scene needs an object of
			// this name carrying a dataManager.
			if (element.name == "mainCtrl")
								adatamanager = element.gameObject.GetComponent<dataManager> ();

			if (element.name == "spawnpoint") {
						spawnPoint = element;
					}

			if (element.name == "gui_msgbox")
				gui_msgbox = element.gameObject;

			if (element.name == "gui_msgbox_btn_cancel")
				gui_btn_cancel = element.guiTexture;

			if (element.name == "gui_msgbox_btn_confirm")
				gui_btn_confirm = element.guiTexture;

			if (element.name == "gui_msgbox_btn_ok")
				gui_btn_ok = element.guiTexture;

			if (element.name == "gui_msgtext")
				gui_msgtext = element.guiText;

			if (element.name == "gui_msgbox_titletext")
						gui_msgtitle = element.guiText;

			if (element.name == "gui_rp_frame")
						gui_rpframe = element.guiTexture;

			if (element.name == "gui_mechframe")
				gui_mechframe = element.guiTexture;
			
			if (element.name == "gui_msgboxtitleframe")
				gui_msgboxtitleframe = element.guiTexture;
			
			if (element.name == "gui_mechnameframe")
				gui_mechnameframe = element.guiTexture;
			
			if(element.name == "gui_btn_missionbriefing")
				gui_btn_missionbriefing = element.guiTexture;
			
			if(element.name == "gui_btn_startmission")
				gui_btn_startmission = element.guiTexture;



				}

		#endregion

		// Check current play fm music setting...
		if(adatamanager.checkMusicSetting()){
			adatamanager.TurnOnMusic();
		}

		// Actually need only one sound source for only one sound effect for button click.
		btnSound = new soundPlayer();
		btnSound.assignSource( GameObject.Find("btnSoundSource").GetComponent<AudioSource>());

		#region -- sorting GUITexture thumbnail lists (Alphabetic Order) --
		// Sorting order: Test a, Test b, Test c, ...
		// This is to ensure that Thumbnails are classified into proper grid.
		gui_mechthumbnails.Sort(delegate(GUITexture g1, GUITexture g2){
			return g1.name.CompareTo(g2.name);});

		gui_mechlocks.Sort(delegate(GUITexture g1, GUITexture g2){
			return g1.name.CompareTo(g2.name);});
		#endregion
		

		#region -- In-Game GUI Placement -- 
		// Each placement reads the authored pixelInset to get an aspect ratio before overwriting
		// it, so these run once, before anything else resizes those elements.
		guiRPplacement();
		guiScrollPlacement();
		guiUnlockbtnPlacement();
		guiMessageBox();
		guimechdescription();
		guimiscBtnPlacement();
		#endregion

		#region -- Data Handling & GUI component initialization --
		// Locks start hidden; getUnlockInformation below shows the ones for locked mechs.
		foreach(GUITexture lock_icon in gui_mechlocks){
						lock_icon.enabled = false;
				}

		gui_btn_unlockmech.enabled = false;
		gui_mechdescription.text = string.Empty;
		gui_unlockcost.enabled = false;
		gui_msgbox.SetActive(false);
		
		// mechlist must be built first, because every call after it indexes mechlist with
		// chosenmechindex 0; that needs at least one mech in the starting class.
		getMechList ();
		
		fillThumbnails (currentMechType);
		
		loadMechModel ();
		
		getMechDescription ();
		
		getUnlockInformation ();
		
		getRPvalue ();

		gui_mechname.text = string.Empty;
		#endregion

		#region -- option routine gui initate --
		// Option UI button initiator
		Options = new OptionCtrl();
		Options.initOption();
		#endregion



		CurrentStatus = SceneStatus.InProgress;

		#region -- Tutorial --
				// In tutorial mode the unlock button is shown with a fixed cost of 100, and the
				// current references go to a new tut_mechbay component. Disabling this script
				// stops its Update, leaving the screen to that component.
				if(adatamanager.NeedTutorial){
						// Turn on btn_unlock.
						gui_btn_unlockmech.enabled = true;
						gui_unlockcost.enabled = true;
						gui_unlockcost.text =  "100";

						gameObject.AddComponent <tut_mechbay>();
						this.gameObject.GetComponent<tut_mechbay>().setGUIs(	adatamanager,
				                                                    		mechlist,
				                                                    		this.gui_mechthumbnails,
				                                                    		this.loadedMechModel,
				                                                    		this.spawnPoint, 
				       															this.gui_btn_startmission);
						this.enabled = false;
				}
		#endregion




	}// Start

	// Update is called once per frame
	void Update () {

		#region -- Option Call --
		// The options overlay is not driven in tutorial mode. While it runs, the screen pauses and
		// the message box is hidden; when it closes, MsgboxIsOn brings the box back.
		if(!adatamanager.NeedTutorial){
			Options.OptionRoutine();
			
			if(Options.isOptionRunning()){
				this.CurrentStatus = SceneStatus.Pause;
				if(gui_msgbox.activeSelf){
					gui_msgbox.SetActive(false);
				}
			}else{
				if(this.MsgboxIsOn)
					gui_msgbox.SetActive(true);
				this.CurrentStatus = SceneStatus.InProgress;
				
			}// Option Switch	
		}//adatamanager

		#endregion

		if (this.CurrentStatus == SceneStatus.Pause) {
				return;
		}

		#region -- Input processing  --
		// Only exactly one touch is handled; frames with two or more touches ignore input.
		if(Input.touchCount == 1){
			
			// Determine touch position
			Touch touch = Input.touches[0];

			// Mech Thumbnail Touch
			foreach(GUITexture thumbnail in gui_mechthumbnails){
				// Unlike the buttons below, a thumbnail reacts in any touch phase. Holding a
				// finger on it selects it and plays the sound every frame. If several thumbnails
				// hit, the last one in list order wins. Slots past the class's mechs do not react.
				if(thumbnail.HitTest(touch.position) && gui_mechthumbnails.IndexOf(thumbnail) < mechlist.Count){
					
					chosenmechindex = gui_mechthumbnails.IndexOf(thumbnail);

					playUISoundEffect();
				}//if

			}//foreach

			// Scrolling clamps at the ends: left from Scout stays Scout, from Assult goes to Scout
			// and from Siege to Assult, and right mirrors this. The reload happens further down in
			// this Update.
			if(gui_btn_leftscroll.HitTest(touch.position) && (touch.phase == TouchPhase.Began)){
				playUISoundEffect();
				if(currentMechType == MechTypeList.Scout)
					currentMechType = MechTypeList.Scout;
				else if(currentMechType == MechTypeList.Assult){
					currentMechType = MechTypeList.Scout;
				}else if(currentMechType == MechTypeList.Siege){
					currentMechType = MechTypeList.Assult;
				}
			}//if

			if(gui_btn_rightscroll.HitTest(touch.position) && (touch.phase == TouchPhase.Began)){
				playUISoundEffect();
				if(currentMechType == MechTypeList.Siege){
					currentMechType = MechTypeList.Siege;
				}else	if(currentMechType == MechTypeList.Assult){
					currentMechType = MechTypeList.Siege;
				}else if(currentMechType == MechTypeList.Scout){
					currentMechType = MechTypeList.Assult;
				}
			}//if


			// Only flips the state; the panel is shown or hidden further down, once it differs
			// from chg_currentinfopanel.
			if(gui_btn_mechinfotoggle.HitTest(touch.position) && (touch.phase == TouchPhase.Began)){
				playUISoundEffect();
				switch (currentinfopanel){
				case infopaneStatus.Open:
					currentinfopanel = infopaneStatus.Close;
					break;
				case infopaneStatus.Close:
					currentinfopanel = infopaneStatus.Open;
					break;
				}
			}//if

			// The unlock button only responds while the selected mech is locked.
			// messageBoxOperation clears isLocked while the box is shown, and toggleUnlockButton
			// reads it again once a choice is made.
			if(isLocked){
				if(gui_btn_unlockmech.HitTest(touch.position) && (touch.phase == TouchPhase.Began)){
					checkRP();
					playUISoundEffect();
				}//if

			}// if
			// These buttons only record the choice; messageBoxOperation applies it later in this
			// Update while the box is active and undecided.
			if(gui_btn_cancel.HitTest(touch.position)&& (touch.phase == TouchPhase.Began)){
				amsgboxAction = msgboxAction.Cancel;
				playUISoundEffect();
			}
			if(gui_btn_confirm.HitTest(touch.position)&& (touch.phase == TouchPhase.Began)){
				amsgboxAction = msgboxAction.Buy;
				playUISoundEffect();
			}
			// OK appears only in the insufficient-RP box and maps to Cancel, so it just closes the
			// box.
			if(gui_btn_ok.HitTest(touch.position)&& (touch.phase == TouchPhase.Began)){
				amsgboxAction = msgboxAction.Cancel;
				playUISoundEffect();
			}


			// The scene load happens at the end of this same Update, after the other refreshes.
			if(gui_btn_missionbriefing.HitTest(touch.position)&&(touch.phase == TouchPhase.Began)){
				this.aFinalDecision = btnAction.MissionBriefing;
				playUISoundEffect();
			}// if
			
			if(gui_btn_startmission.HitTest(touch.position)&&(touch.phase == TouchPhase.Began)){
				this.aFinalDecision = btnAction.StartMission;
				playUISoundEffect();
			}// if



		}// if
		#endregion

		#region -- Mesh list & Thumbnails Refresh --
		// A class change rebuilds the list and resets to the first mech. The refresh is repeated
		// here because, if chosenmechindex was already 0, the selection block below would not
		// fire; otherwise that block also runs this frame. mechlist[0] requires the new class to
		// have at least one mech.
		if(chg_mechType != currentMechType){
			chg_mechType = currentMechType;
			gui_MechType.texture = MechTypeTexture[(int) currentMechType];
			getMechList();
			fillThumbnails(currentMechType);
			chosenmechindex = 0;

			#region -- Apply Mech Name / Stat Change  -- 
			gui_mechname.text = mechlist[chosenmechindex].MechName;
			loadMechModel();
			getMechDescription();
			getUnlockInformation();
			toggleUnlockButton();
			#endregion

		}
		#endregion

		#region -- Refreshing Object, Title, and Mech Discription -- 
		// Runs on the first frame and after each thumbnail pick. The description is rewritten only
		// while the panel is open; the panel block below fills it when the panel reopens.
		if(chg_chosenmechindex != chosenmechindex){
			chg_chosenmechindex = chosenmechindex;
			toggleUnlockButton();
			gui_mechname.text = mechlist[chosenmechindex].MechName;

			if(this.currentinfopanel == infopaneStatus.Open){
				getMechDescription();
			}
			loadMechModel();

		}
		#endregion
		
		#region -- Display Mech Description when toggle is switched to ON
		if(this.chg_currentinfopanel != currentinfopanel){
			chg_currentinfopanel = currentinfopanel;
			switch (this.currentinfopanel){
			case infopaneStatus.Open:

				this.gui_mechdescriptionframe.enabled = true;
				this.gui_mechdescription.enabled = true;

				
				// Rereading the description on reopen catches selections made while the panel was
				// closed.
				if(this.loadedMechModel != null){
					getMechDescription();
				}

				break;
			case infopaneStatus.Close:
				this.gui_mechdescriptionframe.enabled = false;
				this.gui_mechdescription.enabled = false;
				break;
			}// switch

		}// if
		#endregion

		#region -- Message box configuration --
		// activeSelf is also false while the options overlay hides the box, so no choice is
		// applied then.
		if(!hasMadeDecision){
			if(gui_msgbox.activeSelf){
				messageBoxOperation();
			}
		}// if
		#endregion
		#region -- Landmark Architecture --

		// aFinalDecision is not reset here; loading the other scene ends this screen.
		if(this.aFinalDecision != btnAction.None){
			switch (this.aFinalDecision){
			case btnAction.MissionBriefing:
				Application.LoadLevel("missionCtrl");
				break;
			case btnAction.StartMission:
				Application.LoadLevel("defaultBattle");
				break;
			}
		}
		#endregion
	}// Update

	#region -- Helper Functions --

	/// <summary>
	/// Button sounds follow the data manager's effects setting; the one shared source plays every
	/// click.
	/// </summary>
	void playUISoundEffect(){
		if(adatamanager.checkFXSoundSetting()){
			this.btnSound.playAudio();
		}
	}
				
	/// <summary>
	/// Opens the message box for buying the selected mech. With RP at or above the cost it offers
	/// Confirm and Cancel, otherwise only OK. For example, 150 RP against a cost of 100 asks for
	/// confirmation, while 80 RP shows the warning. Resetting amsgboxAction and hasMadeDecision
	/// lets Update start calling messageBoxOperation.
	/// </summary>
	void checkRP (){
		gui_msgbox.SetActive (true);
		MsgboxIsOn = true;
		amsgboxAction = msgboxAction.None;
		int currentrp = adatamanager.getPlayerRP (adatamanager.CurrentSlot); 
		if (currentrp >= mechlist[chosenmechindex].MechUnlockCost) {
			str_msgtxt = "Confirm Unlock ? ";
			gui_btn_ok.gameObject.SetActive(false);
			gui_btn_confirm.gameObject.SetActive(true);
			gui_btn_cancel.gameObject.SetActive(true);
			
			gui_msgtitle.text = "Confirmation";
		} else if (currentrp < mechlist[chosenmechindex].MechUnlockCost) {
			str_msgtxt = "Insufficient RP !!";
			gui_btn_ok.gameObject.SetActive(true);
			gui_btn_confirm.gameObject.SetActive(false);
			gui_btn_cancel.gameObject.SetActive(false);

			gui_msgtitle.text = "Warning!";
		}

		gui_msgtext.text = str_msgtxt;
		hasMadeDecision = false;
	}// Method : checkRP

	/// <summary>
	/// Called every frame while the box is open and undecided. Clearing isLocked on each call keeps
	/// the unlock button from reopening the box; both branches call toggleUnlockButton to set it
	/// again from the lock state. None leaves everything as it is.
	/// </summary>
	void messageBoxOperation(){	
		string amechname = mechlist[chosenmechindex].MechName;
		isLocked = false;

		switch (amsgboxAction){
		case msgboxAction.Buy :
			// Buy deducts the cost, unlocks by name, and refreshes the lock icons and RP text.
			// toggleUnlockButton then hides the unlock button once the data manager reports the
			// mech as 1.
			adatamanager.deductRP(mechlist[chosenmechindex].MechUnlockCost);
			adatamanager.unlockMech(amechname);
			getUnlockInformation();
			gui_rpvalue.text = adatamanager.getPlayerRP(adatamanager.CurrentSlot).ToString();
			gui_msgbox.SetActive(false);
			MsgboxIsOn = false;
			hasMadeDecision = true;
			amsgboxAction = msgboxAction.None;
			toggleUnlockButton();
			break;
		case msgboxAction.Cancel :
			gui_msgbox.SetActive(false);
			MsgboxIsOn = false;
			amsgboxAction = msgboxAction.None;
						hasMadeDecision = true;
			toggleUnlockButton();
			break;
		}
	}// Method : messageboxOpeation

	/// <summary>
	/// Filters the full list by currentMechType, keeping the data manager's order. A new list is
	/// built each time, so references handed out earlier, such as the tutorial's, still hold the
	/// old one.
	/// </summary>
	void getMechList(){
		// Get All mech list from dataManager.
		List<MechInfo> sourcelist = adatamanager.getMechList();
		mechlist = new List<MechInfo>();

		// Fill MeCh component of mech in mechlist
		foreach (MechInfo component in sourcelist){

			if(component.MechType == currentMechType){
				mechlist.Add(component);
			}// if
		}// foreach
	}// Method : getMechList

	/// <summary>
	/// Reads the selected mech's lock state by name. A 0 shows the unlock button with the cost and
	/// sets isLocked, and a 1 hides it and clears isLocked. Any other value changes nothing and
	/// leaves isLocked as it was.
	/// </summary>
	void toggleUnlockButton(){
		string mechname = mechlist[chosenmechindex].MechName;

		#region -- compare Mech info on Manager and disregard or add lock info on MechBay -- 
		if(getUnlockInformation(	mechname) == 0){
			gui_btn_unlockmech.enabled = true;
			gui_unlockcost.enabled = true;
			gui_unlockcost.text = mechlist[chosenmechindex].MechUnlockCost.ToString();
			isLocked = true;
		}else if (getUnlockInformation(mechname)==1){
			gui_btn_unlockmech.enabled = false;
			gui_unlockcost.enabled = false;
			isLocked = false;
		}
		#endregion
	}// Method : toggleUnlockButton

	/// <summary>
	/// Keeps one model at a time: the previous instance is destroyed before the selected mech's
	/// high-res prefab is placed at the spawn point's position and rotation. Destroy takes effect
	/// at the end of the frame, so both exist until then.
	/// </summary>
	void loadMechModel(){
		if(this.loadedMechModel != null){
			Destroy(this.loadedMechModel);
		}

		this.loadedMechModel = Instantiate(mechlist[chosenmechindex].MechModelHighRes, 
		                                   this.spawnPoint.position, 
		                                   this.spawnPoint.rotation) as GameObject;
	}


	void getMechDescription(){
		gui_mechdescription.text = mechlist[chosenmechindex].MechDescription;
	}

	void getRPvalue(){
		gui_rpvalue.text = adatamanager.getPlayerRP (adatamanager.CurrentSlot).ToString ();
	}// Method : getRPvalue

	/// <summary>
	/// Slot i shows mechlist[i]'s thumbnail, and slots past the list are cleared: with 5 slots and
	/// 3 mechs, slots 3 and 4 get a null texture. Both callers pass currentMechType, so the type
	/// check matches every filtered entry.
	/// </summary>
	void fillThumbnails(MechTypeList amechtype){
		
		for (int i=0; i<gui_mechthumbnails.Count; i++) {
			if(i<mechlist.Count && mechlist[i].MechType == amechtype){
				gui_mechthumbnails[i].texture = mechlist[i].MechThumbnail;
			
			}else{
				gui_mechthumbnails[i].texture = null;
			}// if
		}//for
	}// Method : fillThumbnails

	int getUnlockInformation(int mechindex){

		List<MechInfo> sourcelist = adatamanager.getMechList();
		int mechlistnumber = 0;
		
		string mechname = mechlist [mechindex].MechName;
		
		foreach (MechInfo element in sourcelist) {
			if(element.MechName.Contains(mechname)){
				mechlistnumber = sourcelist.IndexOf(element);
			}
		}
		return adatamanager.getMechLockInformation(mechlistnumber);
	}

	/// <summary>
	/// Lock state by name from the data manager; toggleUnlockButton treats 0 as locked and 1 as
	/// unlocked.
	/// </summary>
	int getUnlockInformation(string mechname){
		return adatamanager.getMechLockInformation(mechname);
	}

	void getUnlockInformation(){
		List<MechInfo> unlockedMechs = adatamanager.getUnlockedMechList();
		// Default true means the lock is shown. Every mech found in the unlocked list clears its
		// slot. Locks past the class's mechs are hidden.
		bool[] disableLockList = new bool[mechlist.Count];

		// With 4 lock slots, 3 mechs and only mechlist[1] unlocked, the locks end up shown,
		// hidden, shown, hidden.
		for (int i=0; i<disableLockList.Length; i++) {
			disableLockList[i] = true;
		}
		
		foreach(MechInfo element in unlockedMechs){
			if(mechlist.Contains(element)){
				int lockindex = mechlist.IndexOf(element);
				disableLockList[lockindex] = false;
			}
		}
		
		for (int i=0; i<gui_mechlocks.Count; i++) {
			gui_mechlocks[i].enabled = i<disableLockList.Length && disableLockList[i];
		}
	}// Method : getUnlockInformation

	/// <summary>
	/// Sizes come from screen width and keep the frame's authored aspect. On a 1280×720 screen the
	/// frame is 192 wide at x 38.4, y 612, and the value text uses font 25 at x 115.2.
	/// </summary>
	void guiRPplacement(){
		float aspectRatio = gui_rpframe.pixelInset.height/gui_rpframe.pixelInset.width; 
			
		float guiscale = Screen.width * 0.15f;
		float guiscale_height = guiscale*aspectRatio;
		
		float guistart_x = Screen.width*0.03f;
		float guistart_y = Screen.height*0.85f;
		gui_rpframe.pixelInset = new Rect(guistart_x,guistart_y,guiscale,guiscale_height);

		int fontsize = Mathf.FloorToInt(Screen.width*0.02f);
		
		float x_pos = guistart_x + guiscale*0.4f ;
		float y_pos = guistart_y + guiscale_height*0.5f;
		
		
		gui_rpvalue.fontSize = fontsize;
		gui_rpvalue.pixelOffset = new Vector2(x_pos,y_pos);
	}// Method : guiRPplacement

	/// <summary>
	/// The scroll buttons share a row at 75% of screen height with the class icon between them. At
	/// 1280 wide each button is 44.8 wide, with the left at x 44.8, the right at x 172.8 and the
	/// icon at 44.8 + 1.4×44.8 = 107.52.
	/// </summary>
	void guiScrollPlacement(){
		float aspectRatio = gui_btn_leftscroll.pixelInset.height/gui_btn_leftscroll.pixelInset.width;
		float RenderingX = Screen.width * 0.035f;
		float RenderingY = RenderingX*aspectRatio;
		float RenderingStartY = Screen.height*0.75f;
		float RenderingLeftX = Screen.width*0.035f;
		float RenderingRightX = Screen.width*0.135f;
		
		gui_btn_leftscroll.pixelInset = new Rect(RenderingLeftX,RenderingStartY,RenderingX,RenderingY);
		gui_btn_rightscroll.pixelInset = new Rect(RenderingRightX,RenderingStartY,RenderingX,RenderingY);
		aspectRatio = gui_MechType.pixelInset.height/gui_MechType.pixelInset.width;
		RenderingX = Screen.width * 0.035f;
		RenderingY = RenderingX*aspectRatio;
		float RenderingMechTypeX = RenderingLeftX + RenderingX*1.4f;
		float RenderingMechTypeY = RenderingStartY;
		gui_MechType.pixelInset = new Rect(RenderingMechTypeX,RenderingMechTypeY,RenderingX,RenderingY);

		// The mech frame hangs below that row: y = row − 1.05×height puts its top 5% of its own
		// height under the row's y.
		aspectRatio = gui_mechframe.pixelInset.height/gui_mechframe.pixelInset.width;
		RenderingX = Screen.width*0.1f;
		RenderingY = RenderingX*aspectRatio; 
		float RenderingMFX = Screen.width*0.05f;
		float RenderingMFY = RenderingStartY - RenderingY*1.05f;
		gui_mechframe.pixelInset = new Rect(RenderingMFX,RenderingMFY,RenderingX,RenderingY);
		float RenderingMFWidth = RenderingX;
		float RenderingMFHeight = RenderingY;
		
		// Thumbnails share thumbnail 0's aspect ratio, so at least one must exist. The first sits
		// in the frame's top right, 0.3 of a thumbnail width in from the right edge and 17 px
		// below the top; each next one goes below the previous by its height plus 50 px.
		aspectRatio = gui_mechthumbnails[0].pixelInset.height/gui_mechthumbnails[0].pixelInset.width; 
		RenderingX = Screen.width * 0.065f; 
		RenderingY = RenderingX*aspectRatio;
		float RenderingThumbX = RenderingMFX + RenderingMFWidth - RenderingX*1.3f;
		float RenderingThumbY = RenderingMFY + RenderingMFHeight - RenderingY - 17;
		
		for (int i=0; i<gui_mechthumbnails.Count; i++) {
			gui_mechthumbnails[i].pixelInset = new Rect(RenderingThumbX ,RenderingThumbY,RenderingX,RenderingY);
			RenderingThumbY = gui_mechthumbnails[i].pixelInset.y - gui_mechthumbnails[i].pixelInset.height-50;
		}
		
		// Each lock copies the rect of the thumbnail with the same index, which is why both lists
		// are sorted; more locks than thumbnails would index past the thumbnail list.
		for (int i=0; i<gui_mechlocks.Count; i++) {
			Rect lockObjorigin = new Rect(gui_mechthumbnails[i].pixelInset);
			gui_mechlocks[i].pixelInset = lockObjorigin;
		}

	}

	/// <summary>
	/// Centred horizontally, 15% of screen width wide and 5% of screen height up; the cost text
	/// sits 60% across the button and halfway up.
	/// </summary>
	void guiUnlockbtnPlacement(){
		float aspectRatio = gui_btn_unlockmech.pixelInset.height/gui_btn_unlockmech.pixelInset.width; 

		float guiscale = Screen.width * 0.15f;
		float guiscale_height = guiscale*aspectRatio;

		float guistart_x = Screen.width*0.5f - guiscale*0.5f;
		float guistart_y = Screen.height*0.05f;
		gui_btn_unlockmech.pixelInset = new Rect(guistart_x,guistart_y,guiscale,guiscale_height);
		
		int fontsize = Mathf.FloorToInt(Screen.width*0.02f);
		
		float x_pos = guistart_x + guiscale*0.6f ;
		float y_pos = guistart_y + guiscale_height*0.5f;
		
		
		gui_unlockcost.fontSize = fontsize;
		gui_unlockcost.pixelOffset = new Vector2(x_pos,y_pos);
	}

	void guiMessageBox(){
		#region -- Title frame position --
		#region -- title text fontsize --
		// The title frame is 35% of screen width, centred, at 65% of height. At 1280 wide it is
		// 448 wide from x 416, so the title text below lands at 416×1.25 = 520.
		float aspectRatio = gui_msgboxtitleframe.pixelInset.height/gui_msgboxtitleframe.pixelInset.width; // aspectratio calculation for msgbox title frame
		float Width = Screen.width * 0.35f; // title frame scale(Length(x))
		float Height = Width*aspectRatio; // title frame scale(Height(y))
		float startX = Screen.width * 0.5f - Width * 0.5f; // starting point x
		float startY = Screen.height * 0.65f; // starting point
		gui_msgboxtitleframe.pixelInset = new Rect (startX, startY, Width, Height);

		// title text
		int fontSize_titletxt = Mathf.FloorToInt(Screen.width*0.025f);
		float title_posX = startX*1.25f;
		float title_posY =  startY + Height * 0.55f;

		gui_msgtitle.pixelOffset = new Vector2(title_posX,title_posY);
		gui_msgtitle.fontSize = fontSize_titletxt;
		#endregion
		#endregion

		#region -- Msgbox  --

			GUITexture msgboxframe = gui_msgbox.guiTexture;
			aspectRatio = msgboxframe.pixelInset.height/msgboxframe.pixelInset.width; 
			Width = Screen.width * 0.3f;
			Height = Width*aspectRatio;

		// The box frame is 30% of screen width, starting 35 px right of the title frame's left
		// edge, with its top 5 px below the title frame's bottom.
		float framePosX = startX + 35;
		float framePosY = startY - Height - 5;

		msgboxframe.pixelInset = new Rect (framePosX, framePosY, Width, Height);
		float frameWidth = Width;

		#region -- Message text position --
		int fontSize_Msgtxt = Mathf.FloorToInt(Screen.width*0.03f);
		float mxPos = framePosX + Width*0.5f;
		float myPos = framePosY + Height*0.7f;

		gui_msgtext.fontSize = fontSize_Msgtxt;
		gui_msgtext.pixelOffset = new Vector2(mxPos,myPos);
		#endregion

		#region -- Confirm/Cancel/OK buttons & Text placement --
		// Assuming that all button have identical size defined in GUI texture component...
		aspectRatio = gui_btn_confirm.pixelInset.height/gui_btn_confirm.pixelInset.width; 
		Width = Screen.width * 0.13f;
		Height = Width*aspectRatio;

		float btnConfirmPosX = framePosX + 10;
		float btnConfirmPosY = framePosY + 100;
		gui_btn_confirm.pixelInset = new Rect(btnConfirmPosX,btnConfirmPosY,Width,Height);

		GUIText btnConfirmText = gui_btn_confirm.transform.FindChild("gui_msgbox_btntxt_confirm").gameObject.guiText;
		int fontSize_btntxt = Mathf.FloorToInt(Width*0.25f);
		float btnConfirmTextX = btnConfirmPosX + Width*0.5f;
		float btnConfirmTextY = btnConfirmPosY + Height*0.5f;
		btnConfirmText.fontSize = fontSize_btntxt;
		btnConfirmText.pixelOffset = new Vector2(btnConfirmTextX,btnConfirmTextY);

		float btnCancel_posX =  framePosX + frameWidth - Width - 10;
		gui_btn_cancel.pixelInset = new Rect(btnCancel_posX,btnConfirmPosY,Width,Height);

		GUIText btnCancelText = gui_btn_cancel.transform.FindChild("gui_msgbox_btntxt_cancel").gameObject.guiText;
		fontSize_btntxt = Mathf.FloorToInt(Width*0.25f);
		float btnCancelTexX = btnCancel_posX + Width*0.5f;
		btnCancelText.fontSize = fontSize_btntxt;
		btnCancelText.pixelOffset = new Vector2(btnCancelTexX,btnConfirmTextY);

		float btnOk_posX =  framePosX + frameWidth*0.5f - Width*0.5f;
		gui_btn_ok.pixelInset = new Rect(btnOk_posX,btnConfirmPosY,Width,Height);
		
		GUIText btnOkText = gui_btn_ok.transform.Find("gui_msgbox_btntxt_ok").gameObject.guiText;
		fontSize_btntxt = Mathf.FloorToInt(Width*0.25f);
		float btnOkTexX = btnOk_posX + Width*0.5f;
		btnOkText.fontSize = fontSize_btntxt;
		btnOkText.pixelOffset = new Vector2(btnOkTexX,btnConfirmTextY);
		
		#endregion

		#endregion


	}


	/// <summary>
	/// The name frame is 25% of screen width at 72% across and 77% up. The toggle, 4% wide, sits 15
	/// px in from the name frame's right edge, centred on its height. The description frame, 21.5%
	/// wide, is centred under the name frame at 10% of screen height, with its text 15 px in and 25
	/// px below its top.
	/// </summary>
	void guimechdescription(){
		#region -- Name -- 
		float aspectRatio = gui_mechnameframe.pixelInset.height/gui_mechnameframe.pixelInset.width; 
		float Width = Screen.width*0.25f;
		float Height = Width*aspectRatio;
		float posX = Screen.width*0.72f;
		float posY = Screen.height*0.77f;
		gui_mechnameframe.pixelInset = new Rect(posX,posY,Width,Height);
		float nameframeWidth = Width;
		float nameframeHeight = Height;
		
		int mechname_fontsize = Mathf.FloorToInt(Screen.width*0.025f);
		float mechname_posX = posX + 30;
		float mechname_posY = posY + Height*0.93f;
		
		gui_mechname.fontSize = mechname_fontsize;
		gui_mechname.pixelOffset = new Vector2(mechname_posX,mechname_posY);
		#endregion
		#region -- toggle btn -- 
		aspectRatio = gui_btn_mechinfotoggle.pixelInset.height/gui_btn_mechinfotoggle.pixelInset.width; 
		Width = Screen.width*0.04f;
		Height = Width*aspectRatio;

		float togglebtn_posX = posX + nameframeWidth - Width - 15;
		float togglebtn_posY = posY + nameframeHeight*0.5f - Height*0.5f;
		gui_btn_mechinfotoggle.pixelInset = new Rect(togglebtn_posX,togglebtn_posY,Width,Height);


		#endregion 
		#region -- Discription -- 

		aspectRatio = gui_mechdescriptionframe.pixelInset.height/gui_mechdescriptionframe.pixelInset.width; 
		Width = Screen.width*0.215f;
		Height = Width*aspectRatio;
		float mfX = posX + nameframeWidth*0.5f - Width*0.5f;
		float mfY = Screen.height * 0.1f;
		gui_mechdescriptionframe.pixelInset = new Rect(mfX,mfY,Width,Height);

		int mechdescription_fontsize = Mathf.FloorToInt(Screen.width*0.02f);
		mechname_posX = mfX + 15;
		mechname_posY = mfY + Height - 25;

		gui_mechdescription.fontSize = mechdescription_fontsize;
		gui_mechdescription.pixelOffset = new Vector2(mechname_posX,mechname_posY);
		#endregion

	}

	/// <summary>
	/// Both mission buttons are 4% of screen width at 12% of height, briefing at 63% across and
	/// start at 90%, and both take the briefing button's aspect ratio.
	/// </summary>
	void guimiscBtnPlacement(){
		float aspectRatio = gui_btn_missionbriefing.pixelInset.height/gui_btn_missionbriefing.pixelInset.width; 
		float guiscale = Screen.width*0.04f;
		float guiscale_height = guiscale*aspectRatio;
		float guistart_x = Screen.width*0.63f;
		float guistart_y = Screen.height*0.12f;
		
		gui_btn_missionbriefing.pixelInset = new Rect(guistart_x,guistart_y,guiscale,guiscale_height);
		
		float guistart_x2 = Screen.width*0.9f;
		
		gui_btn_startmission.pixelInset = new Rect(guistart_x2,guistart_y,guiscale,guiscale_height);
	}
	#endregion


}// Class
