/*
 * Runs the Mechbay tutorial. A step enum moves forward when the first touch begins on the next
 * button. Each step change rewrites the shared message and assistant offsets, and then GUIPosition
 * lays out the frame, text, assistant picture and both buttons from them. During MechSelection,
 * touching a mech icon chooses which mech model is spawned. Tapping the start-mission button at
 * the last step, or the skip button at any time, starts a fade to black and then loads the chosen
 * scene. setGUIs must supply the data manager, mech lists, icons, spawn point and start button
 * before those steps are touched.
 */
using UnityEngine;
using System.Collections.Generic;

public class tut_mechbay : MonoBehaviour {

	enum TutSteps{Introduction,
		MechDisplay,
		MechSelection,
		LockedMech,
		UnlockCost,
		MechType,
		MechInfo,
		InfoPanelToggle,
		MissionControl,
		StartMission,
		Exiting
	}
	/// <summary>
	/// currentSteps is the step that input sets. chg_currentSteps is the step whose message was
	/// last applied, so Update runs a step's setup method and the relayout only once per change.
	/// </summary>
	TutSteps currentSteps ;
	TutSteps chg_currentSteps ;
	GUITexture btn_skip;
	GUIText tut_text;
	GUITexture ass_pic;
	GUITexture tut_frame;
	GUITexture btn_next;
	GameObject grp_tut;
	
	List<GUITexture> mechIcons;
	GUITexture btn_startMission;

	/// <summary>
	/// Bottom-left corner of the message frame in screen pixels, fixed in Start as fractions of the
	/// screen size.
	/// </summary>
	float TutPosX;
	float TutPosY;
	/// <summary>
	/// Multipliers applied to the frame's far corner (x+width, y+height) to place the assistant
	/// picture. Each step method sets its own pair before GUIPosition reads them.
	/// </summary>
	float AIM_PosX_offset;
	float AIM_PosY_offset;

	/// <summary>
	/// Position in mechIcons of the mech being shown. It starts at 0, so the first mech is loaded
	/// on entering MechSelection until an icon is hit.
	/// </summary>
	int index;
	/// <summary>
	/// Last touch position seen during MechSelection. The Vector2 touch position converts to a
	/// Vector3 with a z of 0.
	/// </summary>
	Vector3 clickPosition;
	GameObject loadedMechModel;
	Transform spawnPos;

	string msg;

	fadetoblack anewFade ;
	/// <summary>
	/// isfading is set by the start-mission tap and isleavingtutMode by skip. Either one drives the
	/// fade in Update, and stageNameToload picks the scene loaded once the fade finishes.
	/// </summary>
	bool isfading = false;

	bool isleavingtutMode = false;
	string stageNameToload;

	dataManager adataManager;
	List<MechInfo> CurrentMechList;
	// Use this for initialization
	void Start () {
		// Each child of the prefab is matched below by its exact name; children with other names
		// are ignored.
		grp_tut =  (GameObject)Instantiate(Resources.Load("GUIAssets/Tut_guiGroup" ) );
		currentSteps = TutSteps.Introduction;
		chg_currentSteps = TutSteps.Introduction;

		Transform[] GUIs = grp_tut.GetComponentsInChildren<Transform> ();
		foreach (Transform g in GUIs ) {
			if(g.name == "Assistant_pic"){
				ass_pic = g.guiTexture ;
			}
			if(g.name == "btn_skip"){
				btn_skip = g.guiTexture ;
			}
			if(g.name == "tut_text"){
				tut_text = g.guiText ;
			}
			if(g.name == "btn_next"){
				btn_next = g.guiTexture ;
			}
			if(g.name == "tut_messageframe"){
				tut_frame = g.guiTexture ;
			}
		}

		// Example: on a 1000x500 screen the frame starts at (300, 100).
		TutPosX = Screen.width * 0.3f;
		TutPosY = Screen.height * 0.2f;

		AIM_PosX_offset = 0.25f;
		AIM_PosY_offset = 0.75f;

		// chg_currentSteps already equals Introduction, so Update would never run this message; it
		// is applied and laid out here directly.
		IntroductionMsg ();
		GUIPosition ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0) {
			// Only the first touch is read.
			Touch t = Input.touches [0];
			// Requiring TouchPhase.Began makes a held finger advance one step, not one per frame.
			// StartMission has no entry in this chain, so advancing stops there.
			if (btn_next.HitTest (t.position) && t.phase == TouchPhase.Began) {
				if (currentSteps == TutSteps.Introduction) {
					currentSteps = TutSteps.MechDisplay;

				} else if (currentSteps == TutSteps.MechDisplay) {
					currentSteps = TutSteps.MechSelection;

				} else if (currentSteps == TutSteps.MechSelection) {
					currentSteps = TutSteps.LockedMech;

				} else if (currentSteps == TutSteps.LockedMech) {
					currentSteps = TutSteps.UnlockCost;

				} else if (currentSteps == TutSteps.UnlockCost) {
					currentSteps = TutSteps.MechType;

				} else if (currentSteps == TutSteps.MechType) {
					currentSteps = TutSteps.MechInfo;

				} else if (currentSteps == TutSteps.MechInfo) {
					currentSteps = TutSteps.InfoPanelToggle;

				} else if (currentSteps == TutSteps.InfoPanelToggle) {
					currentSteps = TutSteps.MissionControl;

				} else if (currentSteps == TutSteps.MissionControl) {
					currentSteps = TutSteps.StartMission;

				}
			}
			// The touch is recorded on every frame it lasts, whatever it hits.
			// MechSelectionOperation only changes the mech if this point is on an icon.
			if(currentSteps == TutSteps.MechSelection){
				clickPosition = t.position;
			}
			if(currentSteps == TutSteps.StartMission && btn_startMission.HitTest(t.position)){
				stageNameToload = "defaultBattle";
				isfading = true;
			}

			// There is no phase check, so LeavingTut runs on each frame the touch stays on the
			// skip button. Once the start-mission fade has begun, skip is ignored.
			if(!isfading && btn_skip.HitTest (t.position)){
				stageNameToload = "corridor";
				isleavingtutMode = true;
				LeavingTut ();
			}
		}

		if (chg_currentSteps != currentSteps) {
			chg_currentSteps = currentSteps;
			
			// Each step method only sets msg, the offsets and sometimes the assistant texture;
			// GUIPosition after the switch puts them on screen.
			switch (currentSteps) {
			case TutSteps.Introduction:
				IntroductionMsg ();
				break;
			case TutSteps.MechDisplay:
				MechDisplay ();
				break;
			case TutSteps.MechSelection:
				MechSelection ();
				break;
			case TutSteps.LockedMech:
				LokcedMech ();
				break;
			case TutSteps.UnlockCost:
				UnlockCost ();
				break;
			case TutSteps.MechType:
				MechType ();
				break;
			case TutSteps.MechInfo:
				MechInfo ();
				break;
			case TutSteps.InfoPanelToggle:
				InfoToggle ();
				break;
			case TutSteps.MissionControl:
				MissionControl ();
				break;
			case TutSteps.StartMission:
				StartMission ();
				break;
			case TutSteps.Exiting:
				
				break;
			}
			GUIPosition ();
		}
	
		// This runs every frame of the step, so the shown model is destroyed and re-created each
		// frame from the current index.
		if (currentSteps == TutSteps.MechSelection) {
			MechSelectionOperation (clickPosition);
		}

		// fadetoblack is created the first time it is needed and stepped once per frame. The scene
		// loads only after the fade reports done.
		if (isfading || isleavingtutMode) {
			if (anewFade == null) {	
				anewFade = new fadetoblack ();
			}
			if (!anewFade.isFadingDone ()) {
				anewFade.fadeToblackRoutine ();
			} else {
				Application.LoadLevel (stageNameToload);
			}
		}
	}

	/// <summary>
	/// Stores references the tutorial borrows from its caller. They are needed before
	/// MechSelection, StartMission or skip is reached, since those paths read these fields.
	/// </summary>
	public void setGUIs(dataManager manager , List<MechInfo> mechlist,List<GUITexture> mechiconList ,GameObject currentMech ,Transform aspawnpos, GUITexture btnstartmission){
		adataManager = manager;
		mechIcons = mechiconList;
		CurrentMechList = mechlist;
		loadedMechModel = currentMech;
		spawnPos = aspawnpos;
		btn_startMission = btnstartmission;
	}

	/// <summary>
	/// Clears the tutorial flag and sets mission detail 0 on the data manager before the fade
	/// starts, then shows the exit message at the default assistant offsets.
	/// </summary>
	void LeavingTut(){
		adataManager.NeedTutorial = false;
		adataManager.setCurrentMissionDetail (0);

		msg = "Exiting tutorial mode now....\n Please wait...";
		AIM_PosX_offset = 0.25f;
		AIM_PosY_offset = 0.75f;
		GUIPosition ();

	}

	void IntroductionMsg(){
		msg = "This is Mechbay,you can unlock \n new Mechs and get information \n on different mechs.";
	}

	void MechDisplay(){
		msg = "First,you will see mech that is \n currently selected being \n displayed. ";
		// Offsets multiply the frame's far corner, so values above 1 put the assistant beyond it.
		// For example, 1.25 with a far-corner y of 275 gives 343.75.
		AIM_PosY_offset = 1.25f;
		ass_pic.texture = Resources.Load("Textures/facing_tilt_right",typeof(Texture) ) as Texture ;
	}
	void MechSelection(){
		msg = "You can choose which mech to \n see by tapping mech icons \n on the left. \n Feel free to try it.";
		AIM_PosX_offset = 0.25f;
		AIM_PosY_offset = 1.25f;

		ass_pic.texture = Resources.Load("Textures/lookdown_left",typeof(Texture) ) as Texture ;
	}
	void LokcedMech(){
		msg = "You will notice some mechs are \n locked,you can unlock more \n mechs when you have eough RP. \n RP can be obtained from \n completing missions.";
		AIM_PosY_offset = 1.67f;
		AIM_PosX_offset = 0.25f;

		ass_pic.texture = Resources.Load("Textures/facing_tilt_left",typeof(Texture) ) as Texture ;
	}
	void UnlockCost(){
		msg = "You can find out the cost to \n unlock certain mech here,\n if you have enough of RP. \n Tap here to unlock";
		AIM_PosY_offset = 0.01f;
		AIM_PosX_offset = 0.45f;

		ass_pic.texture = Resources.Load("Textures/facing_tilt_right",typeof(Texture) ) as Texture ;
	}
	void MechType(){
		msg = "There are 3 types of mechs \navaible. Scout,Assualt and Siege.\nYou can switch between types by \ntapping the left or right arrow.";
		AIM_PosX_offset = 0.25f;
		AIM_PosY_offset = 1.35f;
		ass_pic.texture = Resources.Load("Textures/facing_tilt_left",typeof(Texture) ) as Texture ;
	}
	void MechInfo(){
		msg = "You can find more informations \nabout selected mech here";
		AIM_PosX_offset = 0.9f;
		AIM_PosY_offset = 1.2f;
		ass_pic.texture = Resources.Load("Textures/facing_tilt_right",typeof(Texture) ) as Texture;
	}
	void InfoToggle(){
		msg = "You can toggle this panel on or \n off from here.";
		AIM_PosX_offset = 1.2f;
		AIM_PosY_offset = 1.45f;
	}
	void MissionControl(){
		msg = "This button will take you back to\nMission Control";
		AIM_PosX_offset = 0.95f ;
		AIM_PosY_offset = 0.15f;
	}
	void StartMission(){
		msg = "And this button here will start the \nmission. When you are ready,\nplease tap the button to start\nbattle simulation";
		AIM_PosX_offset = 1.15f;
		AIM_PosY_offset = 0.15f;
		// Hides the next button for the last step, so the start-mission button is the way forward.
		btn_next.enabled = false;
	}

	/// <summary>
	/// If no icon of a listed mech is hit, index keeps its previous value (0 at first), so that mech
	/// is shown again.
	/// </summary>
	void MechSelectionOperation(Vector3 position){
		foreach (GUITexture t in mechIcons) {
			// An icon counts only if its list position is below CurrentMechList.Count, so icons
			// past the loaded mechs are ignored. If an icon appears twice, IndexOf gives its first
			// position.
			if(t.HitTest(position) && mechIcons.IndexOf(t) < CurrentMechList.Count){
				index = mechIcons.IndexOf(t);
			}
		}
		loadModel ();

	}
	
	/// <summary>
	/// Replaces any existing model with a fresh instance of the indexed mech's high-res model,
	/// placed at the spawn point.
	/// </summary>
	void loadModel(){
		if(loadedMechModel != null){
			Destroy (loadedMechModel);
		}
		loadedMechModel = Instantiate( CurrentMechList[index].MechModelHighRes) as GameObject ;
		loadedMechModel.transform.position = spawnPos.position;
	}
	/// <summary>
	/// Lays out every tutorial element from the screen size, TutPos and the current offsets.
	/// Example on 1000x500 with a frame inset ratio of 0.5: the frame is (300,100,350,175), the
	/// text sits at round(650*0.48)=312 and round(275*0.95)=261, and offsets of 0.25/0.75 place the
	/// assistant at (162.5, 206.25).
	/// </summary>
	void GUIPosition(){
		
		//Window that shows tut message
		float ratio = tut_frame.pixelInset.height / tut_frame.pixelInset.width ;
		// Height follows the ratio read from the current inset, so each call keeps the prefab's
		// original aspect while the width tracks the screen.
		float pixel__width = Screen.width * 0.35f;
		float pixel__height = pixel__width * ratio;
		float pixel__Posx = TutPosX;
		float pixel__Posy = TutPosY;
		tut_frame.pixelInset = new Rect(pixel__Posx, pixel__Posy, pixel__width, pixel__height );

		//Tut message
		int fontSize = Mathf.RoundToInt(Screen.width * 0.025f );
		int pixel_Posx = Mathf.RoundToInt( (pixel__Posx + pixel__width ) * 0.48f) ;
		int pixel_Posy = Mathf.RoundToInt( (pixel__Posy + pixel__height ) * 0.95f) ;
		
		tut_text.pixelOffset = new Vector2 (pixel_Posx, pixel_Posy);
		tut_text.fontSize = fontSize;
		tut_text.text = msg;
		
		//Assistant pic
		float ass_ratio = ass_pic.pixelInset.height / ass_pic.pixelInset.width;
		float ass__width = Screen .width * 0.15f;
		float ass__height = ass__width * ass_ratio;
		float ass__Posx = (pixel__Posx + pixel__width ) * AIM_PosX_offset;
		float ass__Posy = (pixel__Posy + pixel__height) * AIM_PosY_offset;
		ass_pic.pixelInset =new Rect(ass__Posx, ass__Posy, ass__width ,ass__height);

		//btn skip
		float btnskip_ratio = btn_skip.pixelInset.height / btn_skip.pixelInset.width ;
		float btnskip_width = Screen.width * 0.1f;
		float btnskip_height = btnskip_width * btnskip_ratio;
		float btnskip_Posx = pixel__Posx  ;
		// Both buttons sit just below the frame, moved down by 1.2 times their own height. Skip
		// lines up with the frame's left edge.
		float btnskip_Posy = pixel__Posy - (btnskip_height * 1.2f);
		btn_skip.pixelInset = new Rect(btnskip_Posx, btnskip_Posy,btnskip_width,btnskip_height);

		//btn next
		float btnnext_ratio = btn_next.pixelInset.height / btn_next.pixelInset.width ;
		float btnnext_width = Screen.width * 0.1f;
		float btnnext_height = btnnext_width * btnnext_ratio;
		// Next is right-aligned to the frame: 300 + 350 - 100 = 550 in the 1000-wide example.
		float btnnext_Posx = pixel__Posx + pixel__width - btnnext_width;
		float btnnext_Posy = pixel__Posy - (btnnext_height * 1.2f);
		btn_next.pixelInset = new Rect(btnnext_Posx, btnnext_Posy, btnnext_width, btnnext_height);

	}
}
