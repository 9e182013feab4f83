/*
 * Runs the title screen: Start finds scene objects by name, groups the per-slot labels, sizes
 * every GUI element from the screen size and hides the slot, profile-creation and message-box
 * panels. Update reads the first touch each frame and handles it according to the current
 * titleOperation state. Tapping start eases the camera toward the monitor, and arriving there
 * switches to the slot screen. Picking an existing slot, or confirming a valid name for a new one,
 * starts a fade; when the fade is done, mission data is written to dataManager and the "corridor"
 * scene loads. Deleting a slot goes through a confirm box to dataManager.clearSaveSlot and then
 * back to the slot screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class _titlPgeCtrl : MonoBehaviour
{
	Camera cam;
	
	/// <summary>
	/// Camera start and end poses and their look-at targets, all assigned by object name in Start.
	/// </summary>
	Transform init_camPos;
	Transform monitorCamPos;
	Transform finalcamTarget;
	Transform initCamTarget;
	

	
	/// <summary>
	/// Set when start is tapped; while true, Update calls moveCamera every frame, touch or not.
	/// </summary>
	bool canMoveToComputerMonitor;
	
	GUITexture gui_title_pickslot;

	/// <summary>
	/// Filled by name match in Start and then sorted by name, so index i refers to the same save
	/// slot in every per-slot list.
	/// </summary>
	List<GUITexture> gui_word_Name = new List<GUITexture>();
	List<GUITexture> gui_word_LVL = new List<GUITexture>();
	List<GUITexture> gui_word_RP = new List<GUITexture>();
	List<GUITexture> gui_btn_delete = new List<GUITexture>();
	
	List<GUIText> gui_playerName_txt = new List<GUIText>();
	List<GUIText> gui_playerRP_txt = new List<GUIText>();
	List<GUIText> gui_playerLVL_txt = new List<GUIText>();

	/// <summary>
	/// Each holds the six labels and texts of one slot, grouped in Start.
	/// </summary>
	List<GUIElement> SaveSlot_0 = new List<GUIElement>();
	List<GUIElement> SaveSlot_1 = new List<GUIElement>();
	List<GUIElement> SaveSlot_2 = new List<GUIElement>();
	
	/// <summary>
	/// The list index of a clickable area is the slot index used by saveSlotIndex and isProfileNew.
	/// </summary>
	List<GUITexture> gui_saveslot_clickablearea = new List<GUITexture>();
	

	
	GUITexture btn_credit;
	GUITexture btn_closeCredit;
	GUITexture credit_screen;
	bool CreditIsOn;
	
	/// <summary>
	/// saveSlotIndex is the chosen slot, used by createNewProfile and setMissionParameter;
	/// deleteSlotIndex is set by a delete button and used by deleteProlfile after confirmation.
	/// </summary>
	int saveSlotIndex;
	int deleteSlotIndex;
		
	GUITexture gui_btn_confirm_profilecreation;
	GUITexture gui_btn_cancel_profilecreation;
	GUITexture gui_btn_clear_profilecreation;
	GUITexture gui_profilecreation_title;
	GUITexture gui_tutorial_Txt;
	GUITexture gui_check;
	GUIText gui_playernameinput_profilecreation;
	GUIText gui_profilecreation_alertmsg;
	
	GUITexture gui_msgbox_msg;
	GUITexture gui_msgbox_btnconfirm;
	GUITexture gui_msgbox_btn_cancel;
	
	dataManager adataManager;
	fadetoblack ablackScreen;

	GUITexture btn_startbtn;
	GUITexture title_logo;

	enum titleOperation
	{
		SaveSlot,
		ProfileCreation,
		MsgBox,
		None
	}
	
	titleOperation atitleOperation;
	/// <summary>
	/// Holds the state whose panels were last shown; Update compares it with atitleOperation so
	/// panel toggles run once per change, not every frame. Both start as None, so nothing is
	/// toggled at first.
	/// </summary>
	titleOperation chg_atitleOperation;
	
	/// <summary>
	/// Seconds the name alert has been shown, counted by the isInvalidName step.
	/// </summary>
	float currentTime;
	
	/// <summary>
	/// Screen size cached in Start for the placement methods; some placement code reads
	/// Screen.width and Screen.height directly instead.
	/// </summary>
	int screenwidth;
	int screenheight;
	int int_wordlimits;
	
	/// <summary>
	/// str_input_text is the typed name, set when the keyboard finishes; str_defaultmsg is the
	/// placeholder shown in the empty name field.
	/// </summary>
	string str_input_text;
	string str_defaultmsg;
	string str_alertmsg;
	

	TouchScreenKeyboard keyboard;
	
	/// <summary>
	/// Flags that carry work between frames: keyboardisOn polls the keyboard, beginCheckName
	/// validates the name, isInvalidName times the alert, isDeleting clears a slot, canfade runs
	/// the fade and isLoading hands over to the next scene.
	/// </summary>
	bool keyboardisOn;
	bool beginCheckName;
	bool isInvalidName;
	bool isDeleting;
	bool isLoading;
	bool canfade;
	bool needTutorial;
	
	/// <summary>
	/// Per-slot copy of dataManager.isProfileNew, refreshed by loadSlotInformation; it decides
	/// whether a slot tap opens profile creation and whether a delete button reacts.
	/// </summary>
	bool[] isProfileNew = new bool[3];
	
	Texture2D cursorTexture;
	
	void Start ()
	{
		cursorTexture = Resources.Load("Textures/cursor/cursor", typeof(Texture2D)) as Texture2D;
		
		// All scene transforms are fetched once; exact-name tests fill single fields, while
		// Contains tests add every object whose name includes the text, which is how the per-slot
		// lists get one entry per slot.
		Transform[] transforms = FindObjectsOfType(typeof(Transform)) as Transform[];
		
		cam = Camera.main;
		
		atitleOperation = titleOperation.None;
		chg_atitleOperation = titleOperation.None;
		
		str_defaultmsg = "Tab here to enter";
		
		screenwidth = Screen.width;
		screenheight = Screen.height;
		
		int_wordlimits = 10;
		
		// The tutorial is on unless an existing slot is picked or the checkbox is cleared.
		needTutorial = true;
		
		//iteration to find all the object required (by name)
		foreach (Transform form in transforms)
		{
			if(form.name == "init_camPos")
				init_camPos = form;
			if(form.name == "monitorCamPos")
				monitorCamPos = form;
				if(form.name == "monitorCamPos_target")
					finalcamTarget = form;
			if(form.name == "init_camPos_target")
				initCamTarget = form;
				
			if(form.name == "mainCtrl")
				adataManager = form.gameObject.GetComponent<dataManager>();
				
			if(form.name == "btn_startgame")
				btn_startbtn = form.gameObject.GetComponent<GUITexture>();
				
			if(form.name == "title_logo")
				title_logo = form.guiTexture;
			
			if(form.name.Contains("gui_word_Lvl"))
			{
				gui_word_LVL.Add(form.guiTexture);
			}
			if(form.name.Contains ("gui_word_name"))
			{
				gui_word_Name.Add(form.guiTexture);	
			}
			if(form.name.Contains("gui_word_RP"))
			{
				gui_word_RP.Add(form.guiTexture);
			}
			
			if(form.name == "gui_slotSelection_title")
				gui_title_pickslot = form.guiTexture;
				
			if(form.name.Contains("gui_playerLVL"))
				gui_playerLVL_txt.Add(form.guiText);
				
			if(form.name.Contains("gui_playername"))
				gui_playerName_txt.Add(form.guiText);
				
			if(form.name.Contains("gui_playerRP"))
				gui_playerRP_txt.Add(form.guiText);
				
			if(form.name == "gui_profileCreation_title")
				gui_profilecreation_title = form.guiTexture;
				
			if(form.name == "gui_btn_cancel")
				gui_btn_cancel_profilecreation = form.guiTexture;
				
			if(form.name == "gui_btn_confirm")
				gui_btn_confirm_profilecreation = form.guiTexture;
				
			if(form.name == "gui_btn_Clear")
				gui_btn_clear_profilecreation = form.guiTexture;
				
			if(form.name == "gui_playernam_input")
				gui_playernameinput_profilecreation = form.guiText;
				
			if(form.name == "gui_msgbox_msg")
				gui_msgbox_msg = form.guiTexture;
				
			if(form.name == "gui_msgbox_btnCancel")
				gui_msgbox_btn_cancel = form.guiTexture;
				
			if(form.name == "gui_msgbox_btnConfirm")
				gui_msgbox_btnconfirm = form.guiTexture;
				
			if(form.name.Contains("gui_btn_delete_"))
				gui_btn_delete.Add(form.guiTexture);	
				
			if(form.name.Contains("gui_saveslot_clickarea"))
				gui_saveslot_clickablearea.Add(form.guiTexture);
				
			if(form.name.Contains("gui_profilecreation_alertmsg"))
				gui_profilecreation_alertmsg = form.guiText;
				
			if(form.name.Contains("gui_tutorial_txt"))
				gui_tutorial_Txt = form.guiTexture;
				
			if(form.name.Contains("gui_check"))
				gui_check = form.guiTexture;
				
			if(form.name == "btn_credit")
				btn_credit = form.guiTexture;
				
			if(form.name == "credits_screen")
				credit_screen = form.guiTexture;
				
			if(form.name == "btn_creditClose")
				btn_closeCredit = form.guiTexture;
		}
		//iteration end
		
		//need sorting the texture list by name			
		gui_word_Name.Sort((GUITexture g1, GUITexture g2) => g1.name.CompareTo(g2.name));
		// Sorting by name makes list order follow name order, which is what lines index i up
		// across the eight lists.
		gui_word_LVL.Sort((GUITexture g1, GUITexture g2) => g1.name.CompareTo(g2.name));
		gui_word_RP.Sort((GUITexture g1, GUITexture g2) => g1.name.CompareTo(g2.name));
		
		gui_playerName_txt.Sort((GUIText g1, GUIText g2) => g1.name.CompareTo(g2.name));
		gui_playerLVL_txt.Sort((GUIText g1, GUIText g2) => g1.name.CompareTo(g2.name));
		gui_playerRP_txt.Sort((GUIText g1, GUIText g2) => g1.name.CompareTo(g2.name));
		gui_btn_delete.Sort((GUITexture g1, GUITexture g2) => g1.name.CompareTo(g2.name));
		gui_saveslot_clickablearea.Sort((GUITexture g1, GUITexture g2) => g1.name.CompareTo(g2.name));
		
		// The loop count comes from gui_word_LVL, so the other five lists need at least as many
		// entries; only indices 0 to 2 are grouped.
		for(int i=0;i<gui_word_LVL.Count;i++)
		{
			switch(i)
			{
				case 0:
					SaveSlot_0.Add(gui_word_Name[i]);
					SaveSlot_0.Add(gui_word_LVL[i]);
					SaveSlot_0.Add(gui_word_RP[i]);
					SaveSlot_0.Add(gui_playerName_txt[i]);
					SaveSlot_0.Add(gui_playerLVL_txt[i]);
					SaveSlot_0.Add(gui_playerRP_txt[i]);
				break;
				
				case 1:
					SaveSlot_1.Add(gui_word_Name[i]);
					SaveSlot_1.Add(gui_word_LVL[i]);
					SaveSlot_1.Add(gui_word_RP[i]);
					SaveSlot_1.Add(gui_playerName_txt[i]);
					SaveSlot_1.Add(gui_playerLVL_txt[i]);
					SaveSlot_1.Add(gui_playerRP_txt[i]);
				break;
				
				case 2:
					SaveSlot_2.Add(gui_word_Name[i]);
					SaveSlot_2.Add(gui_word_LVL[i]);
					SaveSlot_2.Add(gui_word_RP[i]);
					SaveSlot_2.Add(gui_playerName_txt[i]);
					SaveSlot_2.Add(gui_playerLVL_txt[i]);
					SaveSlot_2.Add(gui_playerRP_txt[i]);
				break;
			}
			
			
		}
		//sorting end
		
		//gui object placement
		SaveslotGUIPlacement();
		// Placement also sets the placeholder text, clears the alert and hides the credit screen,
		// so it has to run before the panels are used.
		ProfileCreationPlacement();
		MessageboxPlacement();
		CreditPlacement();
		//placement end
		
		toggleSaveSlotSelection(false);
		// Hides the slot, profile and message panels so only the start button, logo and credit
		// button show.
		toggleProfileCreation(false);
		togglemsgbox(false);
		
		// Initial pose with a 35 degree field of view; moveCamera later eases this to 25.
		cam.transform.position = init_camPos.position;
		cam.transform.LookAt(initCamTarget.position);
		cam.fieldOfView = 35f;
		
		float r,x,y, z,a,aspect,posX,posY;
		// Start button is a quarter of the screen width with the texture's height/width ratio
		// kept. Example: width 1280 and inset 200x100 give r 0.5, size 320x160, x 480, y an eighth
		// of the screen height.
		r = btn_startbtn.pixelInset.height / btn_startbtn.pixelInset.width;
		x = Screen.width * 0.25f;
		y = x * r;
		btn_startbtn.pixelInset = new Rect((Screen.width * 0.5f) -(x*0.5f), (Screen.height * 0.5f) *0.25f, x,y);
		
		// Logo is 60% of the width with its ratio kept and is vertically centred; x subtracts 0.53
		// of its width from the centre, so at width 1000 it sits at 182 rather than 200.
		z = title_logo.pixelInset.height / title_logo.pixelInset.width;
		a = Screen.width * 0.6f;
		aspect = a*z;
		
		posX = (Screen.width * 0.5f) - a * 0.53f;
		posY = (Screen.height*0.5f) - aspect*0.5f;
		
		title_logo.pixelInset = new Rect(posX,posY, a, aspect);
		
		if(adataManager.checkMusicSetting())
			adataManager.TurnOnMusic();
	}
	
	void Update ()
	{
		//exit the game
		if(Input.GetKey(KeyCode.Escape))
			Application.Quit();
			
		// Only the first touch is read.
		Touch atouch;
		
		if(Input.touchCount > 0)
		{ 
			atouch = Input.touches[0];
			
			// Main title: start and credits respond only while the credit screen is closed; close
			// responds only while it is open.
			if(atitleOperation == titleOperation.None)
			{
				//manage main title input
				if(btn_startbtn.HitTest(atouch.position) && atouch.phase == TouchPhase.Began && ! CreditIsOn)
				{
					btn_startbtn.enabled = false;
					title_logo.enabled = false;
					btn_credit.enabled = false;
					
					canMoveToComputerMonitor = true;
				}
				
				if(btn_credit.HitTest(atouch.position) && atouch.phase == TouchPhase.Began && ! CreditIsOn)
				{
					CreditIsOn = true;
					btn_startbtn.enabled = false;
					btn_closeCredit.enabled = true;
					credit_screen.enabled = true;
					title_logo.enabled = false;
				}
				
				if(CreditIsOn && btn_closeCredit.HitTest(atouch.position) && atouch.phase == TouchPhase.Began)
				{
					btn_credit.enabled = true;
					title_logo.enabled = true;
					btn_startbtn.enabled = true;
					credit_screen.enabled = false;
					btn_closeCredit.enabled = false;
					CreditIsOn = false;
				}
			}
			
			// Slot input is ignored once a fade has begun, so a second tap cannot change the slot.
			if(atitleOperation == titleOperation.SaveSlot && ! canfade)
			{
				for(int i=0;i<gui_saveslot_clickablearea.Count;i++)
				{
					// A tap on a new slot opens profile creation; on an existing slot it starts
					// the fade and skips the tutorial.
					if(gui_saveslot_clickablearea[i].HitTest(Input.mousePosition) && atouch.phase == TouchPhase.Began)
					{
						saveSlotIndex = i;
						
						if(isProfileNew[i])
							atitleOperation = titleOperation.ProfileCreation;
						else
						{
							canfade = true;
							needTutorial = false;
						}
					}
				}
			
				// Delete buttons react only on slots that hold a profile; the slot is remembered
				// and the confirm box opens.
				for(int i=0;i<gui_btn_delete.Count;i++)
				{
					if(gui_btn_delete[i].HitTest(atouch.position) && atouch.phase == TouchPhase.Began && ! isProfileNew[i])
					{
						atitleOperation = titleOperation.MsgBox;
						deleteSlotIndex = i;
					}
				}
				
			}
			
			// Confirm only sets beginCheckName; the name is checked further down in this same
			// Update.
			if(atitleOperation == titleOperation.ProfileCreation && ! canfade)
			{
				if(Input.touchCount > 0 && atouch.phase == TouchPhase.Began)
				{
					if(gui_btn_confirm_profilecreation.HitTest(atouch.position))
					{
						beginCheckName = true;
						gui_profilecreation_alertmsg.text = string.Empty;
					}
						
					if(gui_btn_cancel_profilecreation.HitTest(atouch.position))
						atitleOperation = titleOperation.SaveSlot;
				
					if(gui_btn_clear_profilecreation.HitTest(atouch.position))
					{
						gui_playernameinput_profilecreation.text = str_defaultmsg;
						str_input_text = string.Empty;
					}
							
					if(gui_playernameinput_profilecreation.HitTest(atouch.position))
						instanceKeyboard();
					
					if(gui_check.HitTest(atouch.position) && atouch.phase == TouchPhase.Began)
					{
						// The check mark's enabled flag is the checkbox state and is mirrored into
						// needTutorial.
						if(gui_check.enabled)
						{
							gui_check.enabled = false;
							needTutorial = false;
						}
						else
						{
							gui_check.enabled = true;
							needTutorial = true;
						}
					}
				}
			}
			
			// Confirm sets isDeleting, which is handled further down in this Update; cancel
			// returns to the slot screen.
			if(atitleOperation == titleOperation.MsgBox && atouch.phase == TouchPhase.Began)
			{
				if(gui_msgbox_btnconfirm.HitTest(atouch.position))
				{
						isDeleting = true;
				}
					
				if(gui_msgbox_btn_cancel.HitTest(atouch.position))
					atitleOperation = titleOperation.SaveSlot;
				
			}
		}
		
		if(canMoveToComputerMonitor)
			moveCamera();
			
		// Runs once per state change. None has no case, so returning to it would leave the panels
		// as they are.
		if(chg_atitleOperation != atitleOperation)
		{
			chg_atitleOperation = atitleOperation;
			switch(atitleOperation)
			{
				// Entering SaveSlot, after the camera arrives, a cancel or a deletion, reloads the
				// slot data so created or cleared profiles show.
				case titleOperation.SaveSlot:
				//logic while title screen display content
					toggleSaveSlotSelection(true);
					toggleProfileCreation(false);
					togglemsgbox(false);
						
				//load data about slot
					loadSlotInformation();
				break;
				
				case titleOperation.ProfileCreation:
					toggleProfileCreation(true);
					togglemsgbox(false);
					toggleSaveSlotSelection(false);
				break;
				
				case titleOperation.MsgBox:
											
						togglemsgbox(true);
						toggleProfileCreation(false);
						toggleSaveSlotSelection(false);
				break;
			}
		}
		
		if(keyboardisOn)
		{
			// When the keyboard reports done, its text becomes the name and the keyboard is
			// dropped so polling stops.
			if(keyboard.done)
			{
				str_input_text = keyboard.text;
				gui_playernameinput_profilecreation.text = str_input_text;
				
				keyboard = null;
				keyboardisOn = false;
			}
		}		

		if(beginCheckName)
		{
			// A name is never typed if the keyboard was not used, so null is treated as empty.
			if(str_input_text == null)
				str_input_text = string.Empty;
			
			// Names of 1 to 10 characters pass: "Ann" (3) creates the profile, while an
			// 11-character name or an empty one shows an alert and resets the field.
			if(str_input_text.Length > 10 || str_input_text.Length == 0)
			{
				if(str_input_text.Length > 10)
					gui_profilecreation_alertmsg.text = "Name must not be over 10 characters";
					
				if(str_input_text.Length == 0)
					gui_profilecreation_alertmsg.text = "Nothing is entered";
		
				currentTime = 0f;
				
				isInvalidName = true;
				gui_playernameinput_profilecreation.text = str_defaultmsg;
				str_input_text = string.Empty;
				beginCheckName = false;
				// Leaving Update here puts off the delete, fade and load steps until the next
				// frame.
				return;
			}
			
			adataManager.createNewProfile(saveSlotIndex,str_input_text);
			str_input_text = string.Empty;
			beginCheckName = false;
			canfade = true;
		}
		if(isInvalidName)
		{
			currentTime += Time.deltaTime;
			
			// The alert is cleared once more than 2 seconds of frame time have built up.
			if(currentTime > 2f)
			{
				gui_profilecreation_alertmsg.text = string.Empty;
				currentTime = 0f;
				isInvalidName = false;
			}
		}
			
		if(isDeleting)
			deleteProlfile();
			
		if(canfade)
		{
			// The fade object is made on first use; fadeToblackRoutine is called each frame until
			// isFadingDone reports true, and only then does loading start.
			if(ablackScreen == null)
				ablackScreen = new fadetoblack();	
			 
			 if(!ablackScreen.isFadingDone())
			 	ablackScreen.fadeToblackRoutine();
			 else if(ablackScreen.isFadingDone())
			 	 isLoading = true;
		}
		
		if(isLoading)
		{
			// setMissionParameter first sets the mission from the unlocked level; for a tutorial,
			// -1 is then written over it, so the tutorial wins.
			setMissionParameter();
			adataManager.NeedTutorial = needTutorial;
			
			if(needTutorial)
				adataManager.setCurrentMissionDetail(-1);
		}
	}
	
	/// <summary>
	/// Writes slot, mech key and mission to dataManager before the scene load; clearing isLoading
	/// stops Update from calling this again.
	/// </summary>
	void setMissionParameter()
	{
		adataManager.CurrentSlot = saveSlotIndex;
		adataManager.initMechKey(saveSlotIndex);
		adataManager.setCurrentMissionDetail(adataManager.getPlayerUnlockedLvl(saveSlotIndex));
		isLoading = false;
		Application.LoadLevel("corridor");
	}
	
	/// <summary>
	/// The state change to SaveSlot is seen on the next frame's check, which then reloads the slot
	/// data.
	/// </summary>
	void deleteProlfile()
	{
		adataManager.clearSaveSlot(deleteSlotIndex);
		atitleOperation = titleOperation.SaveSlot;
		isDeleting = false;
	}
	
	void instanceKeyboard()
	{
			// Opens with the current name; the four false flags turn off autocorrection,
			// multiline, secure and alert modes.
			keyboard = TouchScreenKeyboard.Open(str_input_text,TouchScreenKeyboardType.Default,false,false,false,false);
			keyboardisOn = true;
	}
	
	void getPlayerName(int slotindex)
	{
		// slotindex must be a valid index into the matching text list; the same holds for the two
		// getters below.
		gui_playerName_txt[slotindex].text = adataManager.getPlayerName(slotindex);
	}
	
	void getPlayerLvl(int slotindex)
	{
		gui_playerLVL_txt[slotindex].text = adataManager.getPlayerUnlockedLvl(slotindex).ToString();
	}
	
	void getPlayerRP(int slotindex)
	{
		gui_playerRP_txt[slotindex].text = adataManager.getPlayerRP(slotindex).ToString();
	}
	
	/// <summary>
	/// Refreshes one slot and its delete button and cached new flag, without blanking the texts of
	/// a new slot.
	/// </summary>
	void loadSlotInformation(int slotindex)
	{
		getPlayerName(slotindex);
		getPlayerRP(slotindex);
		getPlayerLvl(slotindex);
		
		if(adataManager.isProfileNew(slotindex))
			gui_btn_delete[slotindex].enabled = false;
		else
			gui_btn_delete[slotindex].enabled = true;
			
		isProfileNew[slotindex] = adataManager.isProfileNew(slotindex);
	}
	
	/// <summary>
	/// Shows an empty slot as a blank name with level and RP of 0 and no delete button.
	/// </summary>
	void newProfileinfo(int index)
	{
		gui_btn_delete[index].enabled = false;
		gui_playerName_txt[index].text = string.Empty;
		gui_playerLVL_txt[index].text = "0";
		gui_playerRP_txt[index].text = "0";
	}
	
	/// <summary>
	/// Fetches every slot's values, then overwrites new slots with blanks from newProfileinfo.
	/// </summary>
	void loadSlotInformation()
	{
		for(int i=0;i<gui_playerName_txt.Count;i++)
		{
			getPlayerName(i);
			getPlayerLvl(i);
			getPlayerRP(i);

			
			if(adataManager.isProfileNew(i))
				gui_btn_delete[i].enabled = false;
			else
				gui_btn_delete[i].enabled = true;
				
			isProfileNew[i] = adataManager.isProfileNew(i);
				
			if(isProfileNew[i])
				newProfileinfo(i);
		}
		
		
		
	}
	
	/// <summary>
	/// Shows or hides the slot title, clickable areas and delete buttons by activating their
	/// GameObjects.
	/// </summary>
	void toggleSaveSlotSelection(bool onoff)
	{
		gui_title_pickslot.gameObject.SetActive(onoff);
		
		for(int i=0;i<gui_saveslot_clickablearea.Count;i++)
		{
				gui_saveslot_clickablearea[i].gameObject.SetActive(onoff);
		}		
		
		for(int i=0;i<gui_btn_delete.Count;i++)
		{
				gui_btn_delete[i].gameObject.SetActive(onoff);
		}
	}
	
	void toggleProfileCreation(bool onoff)
	{
		gui_profilecreation_title.gameObject.SetActive(onoff);
	}
	
	void togglemsgbox(bool onoff)
	{
		gui_msgbox_msg.gameObject.SetActive(onoff);
	}
	
	/// <summary>
	/// Credit button is 10% of the width against the right edge, raised by a tenth of its height;
	/// the credit screen is 60% of the width and centred. Example at 1000x600 with an 800x400
	/// inset: screen 600x300 at (200,150).
	/// </summary>
	void CreditPlacement()
	{
		float r,x,y,z,a,aspect,posX,posY,aX,asY,aposX,aposY;
		
		r = btn_credit.pixelInset.height / btn_credit.pixelInset.width;
		x = Screen.width * 0.1f;
		y = x * r;
		posX = Screen.height-Screen.height+y*0.1f;
		z = (Screen.width) - x ;
		btn_credit.pixelInset = new Rect(z,posX,x,y);
		
		r = credit_screen.pixelInset.height / credit_screen.pixelInset.width;
		x = Screen.width * 0.6f;
		y = x * r;
		z = (Screen.width-x)*0.5f;
		a = (Screen.height-y)*0.5f;
		credit_screen.pixelInset = new Rect(z,a,x,y);
		
		r = btn_closeCredit.pixelInset.height / btn_closeCredit.pixelInset.width;
		x = Screen.width * 0.035f;
		y = x * r;
		// Close button sits inside the credit screen's top-right corner, inset by 1.2 of its width
		// and 1.25 of its height.
		posX = (z+credit_screen.pixelInset.width) - x*1.2f;
		posY = (a+credit_screen.pixelInset.height) - y*1.25f;
		btn_closeCredit.pixelInset = new Rect(posX,posY,x,y);
		
		btn_closeCredit.enabled = false;
		credit_screen.enabled = false;
		
		CreditIsOn = false;
		
		
	}
	
	/// <summary>
	/// Box is 35% of the width and centred; both buttons are 15% wide and 200 px below the box's
	/// lower edge. At width 1000: box x 325, confirm x 315, cancel x 535, so each button pokes 10
	/// px past a side of the box.
	/// </summary>
	void MessageboxPlacement()
	{
		float r,x,y,z,a,aspect,posX,posY;
		r = gui_msgbox_msg.pixelInset.height / gui_msgbox_msg.pixelInset.width;
		x = screenwidth * 0.35f;
		y = x * r;
		z = (screenwidth * 0.5f) - (x*0.5f); 
		a = (screenheight * 0.5f) - (y*0.5f);
		gui_msgbox_msg.pixelInset = new Rect(z, a, x, y);
		
		r = gui_msgbox_btnconfirm.pixelInset.height / gui_msgbox_btnconfirm.pixelInset.width;
		x = screenwidth * 0.15f;
		y = x * r;
		z = z-10f;
		a = a-200f;
		gui_msgbox_btnconfirm.pixelInset = new Rect(z,a,x,y);
		
		r = gui_msgbox_btn_cancel.pixelInset.height / gui_msgbox_btn_cancel.pixelInset.width;
		x = screenwidth * 0.15f;
		y = x *r;
		z = (gui_msgbox_msg.pixelInset.x + (screenwidth * 0.35f))-x+10f;
		gui_msgbox_btn_cancel.pixelInset = new Rect(z,a,x,y);
	}
	
	/// <summary>
	/// Lays out profile creation: title at 15%/65% of the screen, name text centred with a font 5%
	/// of the width, and confirm, clear and cancel in a row 5% up from the bottom, each 100 px
	/// apart.
	/// </summary>
	void ProfileCreationPlacement()
	{
		float r,x,y,z,a,aspect,posX,posY;
		int sizeOfFont;
		float posXf,posYf;
		
		//inputer (title) placement
		r = gui_profilecreation_title.pixelInset.height / gui_profilecreation_title.pixelInset.width;
		
		x = Mathf.FloorToInt(screenwidth * 0.35f);
		y = x * r;
		gui_profilecreation_title.pixelInset = new Rect(screenwidth * 0.15f, screenheight * 0.65f, x,y);
		
		//inputer text placement
		sizeOfFont = Mathf.FloorToInt(screenwidth * 0.05f);
		posXf = screenwidth * 0.5f;
		posYf = screenheight * 0.5f;
		gui_playernameinput_profilecreation.fontSize = sizeOfFont;
		gui_playernameinput_profilecreation.pixelOffset = new Vector2(posXf,posYf);

		//confirm
		r = gui_btn_confirm_profilecreation.pixelInset.height / gui_btn_confirm_profilecreation.pixelInset.width;
		x = screenwidth * 0.15f;
		y = x *r;
		posX = gui_profilecreation_title.pixelInset.x + 50;
		posY = Screen.height * 0.05f;
		gui_btn_confirm_profilecreation.pixelInset = new Rect(posX, posY, x, y);
		
		
		//clear
		r = gui_btn_clear_profilecreation.pixelInset.height / gui_btn_clear_profilecreation.pixelInset.width;
		a = x;
		aspect = a*r;
		// Clear takes the confirm button's width with its own ratio; cancel copies confirm's full
		// size.
		posX = (gui_btn_confirm_profilecreation.pixelInset.x+x) + 100;
		posY = gui_btn_confirm_profilecreation.pixelInset.y;
		gui_btn_clear_profilecreation.pixelInset = new Rect(posX,posY,a,aspect);
		
		
		//cancel
		a = x;
		aspect = y;
		posX = (gui_btn_clear_profilecreation.pixelInset.x+gui_btn_clear_profilecreation.pixelInset.width) + 100;
		posY = gui_btn_confirm_profilecreation.pixelInset.y;
		gui_btn_cancel_profilecreation.pixelInset = new Rect(posX,posY, a, aspect);
		
		gui_playernameinput_profilecreation.text = str_defaultmsg;
		
		//warning
		sizeOfFont = Mathf.FloorToInt(sizeOfFont* 0.65f);
		posXf = posXf;
		posYf = posYf - 100f;
		// Alert font is 65% of the name font, floored: 50 becomes 32; it sits 100 px below the
		// name.
		gui_profilecreation_alertmsg.fontSize = sizeOfFont;
		gui_profilecreation_alertmsg.pixelOffset = new Vector2(posXf,posYf);
		gui_profilecreation_alertmsg.text = string.Empty;
		
		//tutroial msg placement
		r = gui_tutorial_Txt.pixelInset.height / gui_tutorial_Txt.pixelInset.width;
		x = Screen.width * 0.35f;
		y = x*r;
		posX = Screen.width *0.2f;
		posY = Screen.height *0.2f;
		gui_tutorial_Txt.pixelInset = new Rect(posX,posY,x,y);

		//check
		r = gui_check.pixelInset.height / gui_check.pixelInset.width;
		x = Screen.width * 0.05f;
		y = x*r;
		// The check mark is offset from the tutorial text by 2.5% of its x and 25% of its y: at
		// 1000x600, (200,120) becomes (205,150).
		posX = posX + (posX*0.025f);
		posY = posY + (posY*0.25f);
		gui_check.pixelInset = new Rect(posX,posY,x,y);
	}
	
	/// <summary>
	/// Lays out the slot screen from the title down: each name label sits 100 px below the previous
	/// one's lower edge, and the other labels and texts are placed relative to it.
	/// </summary>
	void SaveslotGUIPlacement()
	{
		//title
		float r,x,y,z,aspect,posX,posY;
		int loop;
		r = gui_title_pickslot.pixelInset.height / gui_title_pickslot.pixelInset.width;
		
		x = Mathf.FloorToInt(screenwidth * 0.5f);
		y = Mathf.FloorToInt(x*r);
		
		gui_title_pickslot.pixelInset = new Rect(screenwidth*0.5f - gui_title_pickslot.pixelInset.width,
												screenheight * 0.8f,
												x,
												y);
		
		//name
		r = gui_word_Name[0].pixelInset.height / gui_word_Name[0].pixelInset.width;
		
		x = Mathf.FloorToInt(Screen.width * 0.2f);
		y = Mathf.FloorToInt(x* r);
		
		posX = gui_title_pickslot.pixelInset.x - 150;
		posY = gui_title_pickslot.pixelInset.y - 150;
		
		for(loop = 0; loop<gui_word_Name.Count;loop++)
		{
			gui_word_Name[loop].pixelInset = new Rect(posX,posY,x,y);
			// Example: title at y 480 puts the first label at 330; with height 40 the next is at
			// 190 and the third at 50.
			posY = gui_word_Name[loop].pixelInset.y - gui_word_Name[loop].pixelInset.height - 100f;
		}
		
		int sizeOfFont = Mathf.FloorToInt(Screen.width * 0.05f);
		
		//player name placement init
		posX = gui_word_Name[0].pixelInset.x + gui_word_Name[0].pixelInset.width + 150;
		posY = 0;
		for(int i =0;i < gui_playerName_txt.Count;i++)
		{
			// Name text is vertically centred on its label.
			posY = gui_word_Name[i].pixelInset.y + gui_word_Name[i].pixelInset.height *0.5f;
			
			gui_playerName_txt[i].pixelOffset = new Vector2(posX,posY);
			gui_playerName_txt[i].fontSize = sizeOfFont;
		}
		
		//lvl 
		r = gui_word_LVL[0].pixelInset.height / gui_word_LVL[0].pixelInset.width;
		x = Mathf.FloorToInt(screenwidth * 0.1f);
		y = Mathf.FloorToInt(screenwidth * 0.1f);
		
		//the world were 1x1 (perfect square for some weird reason) need to account for it.
		if(r == 1)
		{
			r = r*x;
			y = x;
		}
	
		for(int i = 0; i<gui_word_LVL.Count;i++)
		{
			// LVL labels go 350 px right of each name label's right edge, on the same y.
			posX = (gui_word_Name[i].pixelInset.width + gui_word_Name[i].pixelInset.x) + 350;
			posY = gui_word_Name[i].pixelInset.y;
			gui_word_LVL[i].pixelInset = new Rect(posX, posY, x, y);
		}
		
		//player LVL placement init
		int FontSize_PlayerLVL = sizeOfFont;
		// Level text starts 50 px right of the first LVL label and copies the name text's y so
		// both share a row.
		posX = gui_word_LVL[0].pixelInset.x + gui_word_LVL[0].pixelInset.width + 50;
		for(int i = 0;i<gui_playerLVL_txt.Count;i++)
		{
			posY = gui_playerName_txt[i].pixelOffset.y;
			gui_playerLVL_txt[i].pixelOffset = new Vector2(posX,posY);
			gui_playerLVL_txt[i].fontSize = FontSize_PlayerLVL;
		}
		
		//button placement
		Vector2 pos_btndelete;
		// r is reused as a side length: delete buttons are squares 15% of the screen width, 500 px
		// from the right edge, centred on the name label's y using their height before resizing.
		r = Screen.width * 0.15f;
		
		for(int i=0;i<gui_btn_delete.Count;i++)
		{
			pos_btndelete.x = Screen.width - 500;
			pos_btndelete.y = gui_word_Name[i].pixelInset.y - (gui_btn_delete[i].pixelInset.height*0.5f);
			gui_btn_delete[i].pixelInset = new Rect(pos_btndelete.x, pos_btndelete.y, r, r);
		}
		
		//rp
		r = gui_word_RP[0].pixelInset.height / gui_word_RP[0].pixelInset.width;
		x = Screen.width * 0.1f;
		y = Screen.width * 0.1f;
		
		// RP labels are 50 px right of the name label's x and 100 px below its y.
		posX = gui_word_Name[0].pixelInset.x + 50;

		if(r == 1)
		{
			r = r*x;
			y = x;
		}
		
		for(int i=0;i<gui_word_RP.Count;i++)
		{
			posY = gui_word_Name[i].pixelInset.y - 100f;
			gui_word_RP[i].pixelInset = new Rect(posX, posY, x, y);
		}
		
		int playerRP_Fontsize = sizeOfFont;
		posX = gui_word_Name[0].pixelInset.x + gui_word_Name[0].pixelInset.width + 150;
		for(int i=0;i<gui_playerRP_txt.Count;i++)
		{
			posY = gui_word_RP[i].pixelInset.y + gui_word_RP[i].pixelInset.height *0.5f;
			gui_playerRP_txt[i].fontSize = playerRP_Fontsize;
			gui_playerRP_txt[i].pixelOffset = new Vector2(posX, posY);
		}
		
		//clickable area beyond all the UI
		for(int i=0;i<gui_saveslot_clickablearea.Count;i++)
		{	
			// Each clickable area starts 50 px right of and 100 px above its RP label, runs the
			// straight distance to that slot's level text, and is a fifth as tall. Example: from
			// (250,130) to (850,230) gives width about 608 and height about 122.
			posX	 	= gui_word_RP[i].pixelInset.x + 50;
			posY 		= gui_word_RP[i].pixelInset.y + 100;
			x	= Vector3.Distance(new Vector3(posX,posY,0),new Vector3(gui_playerLVL_txt[i].pixelOffset.x,gui_playerLVL_txt[i].pixelOffset.y,0));
			y = x*0.2f; 
			gui_saveslot_clickablearea[i].pixelInset = new Rect(posX,posY,x,y);
		}
	}
	
	/// <summary>
	/// Each frame covers deltaTime*1.5 of the remaining distance and field-of-view gap, about 2.5%
	/// at 60 fps, so the camera slows as it nears the monitor.
	/// </summary>
	void moveCamera()
	{
		cam.transform.position = Vector3.Lerp(cam.transform.position,monitorCamPos.position,Time.deltaTime * 1.5f);
		cam.transform.LookAt(finalcamTarget);
		cam.fieldOfView = Mathf.Lerp(cam.fieldOfView,25f,Time.deltaTime * 1.5f);
		
		// Within 0.1 units it stops and switches to SaveSlot; Update checks the state change after
		// this call, so the slot panel appears in the same frame.
		if(Vector3.Distance(cam.transform.position, monitorCamPos.position) < 0.1f)
		{
			canMoveToComputerMonitor = false;
			atitleOperation = titleOperation.SaveSlot;
		}
	}
}
