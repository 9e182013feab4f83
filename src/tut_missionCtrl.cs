/*
 * Runs the Mission Control tutorial with a step-and-layout loop. A first touch beginning on the
 * next button walks the steps from Introduction to Exiting, and each step change sets the message,
 * assistant offsets and picture before GUIPosioion redraws them. Tapping skip shows an exit
 * message and starts a fade. When the fade reports done, reloadLevel clears the tutorial flag and
 * loads the corridor scene. At the Exiting step, a touch whose raycast hits the transform given
 * through setMissionGUIBtns loads the mechbay scene.
 */
using UnityEngine;

public class tut_missionCtrl : MonoBehaviour {
	
	enum TutSteps{Introduction,
		MissionBriefing,
		MissionStart,
		Mechbay,
		Exiting}
	
	/// <summary>
	/// chg_currentSteps holds the step last applied, so the setup method and relayout run once per
	/// change.
	/// </summary>
	TutSteps currentSteps ;
	TutSteps chg_currentSteps ;
	GUITexture btn_skip;
	GUIText tut_text;
	GUITexture ass_pic;
	GUITexture tut_frame;
	GUITexture btn_next;

	GameObject grp_tut;
	/// <summary>
	/// Scene object that must be hit at the Exiting step to go to Mechbay; it is set by
	/// setMissionGUIBtns.
	/// </summary>
	Transform btn_Mechbay;

	float TutPosX;
	float TutPosY;
	float AIM_PosX_offset;
	float AIM_PosY_offset;

	string msg ;

	fadetoblack anewFade ;
	bool isfading = false;
	// Use this for initialization
	
	void Start () {
		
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
		
		// The frame starts near the left edge: (50, 100) on a 1000x500 screen.
		TutPosX = Screen.width * 0.05f;
		TutPosY = Screen.height * 0.2f;
		AIM_PosX_offset = 0.25f;
		AIM_PosY_offset = 1.00f;

		// Applied here because Update only reacts to a change away from Introduction.
		Introduction ();
		GUIPosioion ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0) {
			Touch t = Input.touches [0];
			// Only a touch in its Began phase counts, so one tap moves one step. Exiting is the
			// last step reached this way.
			if (btn_next.HitTest (t.position) && t.phase == TouchPhase.Began) {
				if (currentSteps == TutSteps.Introduction) {
					currentSteps = TutSteps.MissionBriefing;
					
				} else if (currentSteps == TutSteps.MissionBriefing) {
					currentSteps = TutSteps.MissionStart;
					
				} else if (currentSteps == TutSteps.MissionStart) {
					currentSteps = TutSteps.Mechbay;
					
				} else if (currentSteps == TutSteps.Mechbay) {
					currentSteps = TutSteps.Exiting;
					
				}
			}

			// Skip works at any step; the touch only needs to begin on the button.
			if ( btn_skip.HitTest(t.position ) && t.phase == TouchPhase.Began) {
				ExitingTutorial();
			}
			
			// The raycast runs on every frame of any touch at this step, not just at its start,
			// and only a hit on btn_Mechbay loads the scene.
			if(currentSteps == TutSteps.Exiting){
				Ray checkRay = Camera.main.ScreenPointToRay(t.position);
				RaycastHit rHit;
				if( Physics.Raycast(checkRay, out rHit) && rHit.transform == btn_Mechbay ){
					gotoMechbay();	
				}
			}
		}
		if (chg_currentSteps != currentSteps) {
			chg_currentSteps = currentSteps;
			
			switch (currentSteps) {
			case TutSteps.Introduction:
				Introduction ();	
				break;
			case TutSteps.MissionBriefing:
				MissionBriefing ();
				break;
			case TutSteps.MissionStart:
				MissionStart ();
				break;
			case TutSteps.Mechbay:
				Mechbay ();
				break;
			case TutSteps.Exiting:
				Exiting ();
				break;
			}
			GUIPosioion ();
		}

		// The fade is stepped once per frame, and reloadLevel is called once it reports done.
		if (isfading) {
			if (anewFade == null) {	
				anewFade = new fadetoblack ();
			}
			if (!anewFade.isFadingDone ()) {
				anewFade.fadeToblackRoutine ();
			} else {
				reloadLevel ();
			}
		}
	}

	public void setMissionGUIBtns(Transform mbay){
		btn_Mechbay = mbay; }

	/// <summary>
	/// The message is updated right away because the step itself does not change. Setting isfading
	/// makes Update start the fade.
	/// </summary>
	void ExitingTutorial(){
		msg = "Exiting tutorial mode now....\n Please wait...";
		AIM_PosX_offset = 0.25f;
		AIM_PosY_offset = 1.00f;
		GUIPosioion ();
		isfading = true;
	}
	void gotoMechbay(){
		Application.LoadLevel ("mechbay");
	}

	void reloadLevel(){
		// Finds the data manager on the object named mainCtrl, then clears the tutorial flag and
		// sets mission detail 0 before leaving.
		dataManager adataManager = GameObject.Find ("mainCtrl").GetComponent<dataManager> ();
		adataManager.NeedTutorial = false;
		adataManager.setCurrentMissionDetail (0);

		// Update calls this only after the fade is done, so on that path the corridor scene is
		// loaded at once.
		if (anewFade == null) {	
			anewFade = new fadetoblack ();
		}
		if (!anewFade.isFadingDone ()) {
			anewFade.fadeToblackRoutine ();
		} else if (anewFade.isFadingDone ()) {		
			Application.LoadLevel ("corridor");
		}
	}
	//==========================================//
	//Tutorial Messages
	void Introduction(){
		msg = "This is Mission Control, in here \n you can get information about\n the mission go into battle \n or go to Mechbay.";
	}
	void MissionBriefing(){
		msg = "This is the Mission Briefing \n screen,you can get the deatils of \nthe mission by tapping the screen";
		ass_pic.texture = Resources.Load("Textures/facing_tilt_left",typeof(Texture) ) as Texture ;
		AIM_PosY_offset = 1.25f;
		AIM_PosX_offset = 1.5f;
	}
	void MissionStart(){
		msg = "tapping here wiil let you go into \n battle,however I recommended \n you to go to Mechbay to unlock \n or check your avaible mechs";
		AIM_PosX_offset = 1.3f;
		AIM_PosY_offset = 0.75f;
	}
	void Mechbay(){
		msg = "By tapping here,you will be taken \nto Mechbay,It is important to \n unlcok more mechs for you \n to use in battle.";
		AIM_PosX_offset = 1.05f;
		AIM_PosY_offset = 0.75f;
		ass_pic.texture = Resources.Load("Textures/facing_tilt_right",typeof(Texture) ) as Texture ;
	}
	/// <summary>
	/// Hides the next button, leaving the raycast on btn_Mechbay or skip as the ways onward.
	/// </summary>
	void Exiting(){
		msg = "Now,it is time to know about \n Mechbay now please tap on the \n screen labeled Mechbay ";
		AIM_PosX_offset = 1.6f;
		AIM_PosY_offset = 0.5f;
		ass_pic.texture = Resources.Load("Textures/lookup_left",typeof(Texture) ) as Texture ;
		btn_next.enabled = false;

	}
	//========================================//
	//GUI position
	void GUIPosioion(){
		
		//Window that shows tut message
		float ratio = tut_frame.pixelInset.height / tut_frame.pixelInset.width ;
		float pixel__width = Screen.width * 0.35f;
		float pixel__height = pixel__width * ratio;
		float pixel__Posx = TutPosX;
		float pixel__Posy = TutPosY;
		tut_frame.pixelInset = new Rect(pixel__Posx, pixel__Posy, pixel__width, pixel__height );
		
		//Tut message
		int fontSize = Mathf.RoundToInt(Screen.width * 0.025f );
		int pixel_Posx = Mathf.RoundToInt( (pixel__Posx + pixel__width ) * 0.15f) ;
		int pixel_Posy = Mathf.RoundToInt( (pixel__Posy + pixel__width ) * 0.6f) ;
		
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
		// Skip sits below the frame's left edge and next below its right edge, each moved down by
		// 1.2 times its own height.
		float btnskip_Posy = pixel__Posy - (btnskip_height * 1.2f);
		btn_skip.pixelInset = new Rect(btnskip_Posx, btnskip_Posy,btnskip_width,btnskip_height);
		
		//btn next
		float btnnext_ratio = btn_next.pixelInset.height / btn_next.pixelInset.width ;
		float btnnext_width = Screen.width * 0.1f;
		float btnnext_height = btnnext_width * btnnext_ratio;
		float btnnext_Posx = pixel__Posx + pixel__width - btnnext_width;
		float btnnext_Posy = pixel__Posy - (btnnext_height * 1.2f);
		btn_next.pixelInset = new Rect(btnnext_Posx, btnnext_Posy, btnnext_width, btnnext_height);
	}
}
