/*
 * Runs a mission-select screen. Start finds named child objects under the root, lays out a hidden
 * briefing panel, and may turn on music. It may also add a tut_missionCtrl component and disable
 * itself. Each frame, Update raycasts the first touch. A touch that begins can open the factory
 * scene, show the briefing, or start a fade that loads the battle scene. The flags briefingisOn
 * and isfading carry state between frames.
 */
using UnityEngine;

public class _missionCtrl : MonoBehaviour {
	Transform btn_missionGo = null;
	Transform btn_factory = null;
	Transform btn_missionBriefing = null;

	bool isfading = false;
	bool briefingisOn = false;

	Touch atouch = new Touch();
	Ray ray;
	RaycastHit hit;

	dataManager adataManager= null;
	
	fadetoblack afading;

	GUITexture frame = null;
	GUITexture btn_close = null;
	GUIText briefingText = null;

	// Use this for initialization
	void Start () {
		// Matching uses exact child names. An unmatched name leaves its field null, yet
		// setBriefingGUI reads frame, btn_close and briefingText directly.
		Transform[] children = transform.root.gameObject.GetComponentsInChildren<Transform>();
		adataManager = (dataManager) FindObjectOfType (typeof(dataManager));
		
		foreach(Transform child in children){
			if(child.name == "trigger_gomission"){
				btn_missionGo = child;
			}
			
			if(child.name == "trigger_factory"){
				btn_factory = child;
			}
			
			if(child.name == "trigger_missionbrief"){
					btn_missionBriefing = child;
			}
			
			if(child.name == "briefingtext"){
				briefingText = child.guiText;
			}
			
			if(child.name == "btn_close"){
				btn_close = child.guiTexture;
			}
			
			if(child.name == "frame"){
				frame = child.guiTexture;
			}
		}
		
		setBriefingGUI();

		if(adataManager.checkMusicSetting()){
			adataManager.TurnOnMusic();
		}

		if(adataManager.NeedTutorial){
			this.gameObject.AddComponent<tut_missionCtrl>();
			this.gameObject.GetComponent<tut_missionCtrl>().setMissionGUIBtns(btn_factory);
			// Disabling this component stops its Update, so only the tutorial component handles
			// touches from here on.
			this.enabled =false;
		}	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey (KeyCode.Escape)){
			adataManager.ReturnToTitle();
		}
		
		if(Input.touchCount > 0){
			atouch = Input.GetTouch(0);
			ray = Camera.main.ScreenPointToRay(atouch.position);
			
			// Only TouchPhase.Began counts, so a held finger fires once. The briefingisOn check
			// keeps buttons under the open panel from reacting.
			if (Physics.Raycast(ray, out hit) && atouch.phase == TouchPhase.Began && !briefingisOn) {
				if(hit.collider.transform == btn_factory){
					goFactory();
				}
				if(hit.collider.transform == btn_missionBriefing){
					callMissionBriefing();
				}
				if(hit.collider.transform == btn_missionGo){
					isfading =true;
				}
				
			}

			// HitTest checks the touch's screen position against the GUITexture, not the raycast,
			// so closing needs no collider.
			if(briefingisOn && btn_close.HitTest(atouch.position)){
				clearBriefing();
			}
		}
		
		// Once set, isfading stays true. Each frame advances the fade until isFadingDone returns
		// true, then the battle scene loads.
		if(isfading){
			if(afading == null){
				afading = new fadetoblack();
			}
			
			if(!afading.isFadingDone()){
				afading.fadeToblackRoutine();
			} else {
				goMission();
			}
		}
	}
	
	void setBriefingGUI(){
		// With a 200x100 frame inset on a 1000x600 screen: ratio is 0.5, width 800, height 400,
		// and the position is (100,100), so the frame is centred.
		float ratio = frame.pixelInset.height/frame.pixelInset.width;
		float width = Screen.width*0.8f;
		float height = width*ratio;
		float widthpos = Screen.width*0.5f-width*0.5f;
		float heightpos = Screen.height*0.5f-height*0.5f;
		
		frame.pixelInset = new Rect(widthpos,heightpos,width,height);
		
		float ratio2 = btn_close.pixelInset.height/btn_close.pixelInset.width;
		float width2 = Screen.width*0.125f;
		float height2 = width2*ratio2;
		float widthpos2 = widthpos+width-width2;
		// The close button sits flush with the frame's right edge. Its height is 22.5% of the
		// frame's top edge.
		float heightpos2 = (heightpos+height)*0.225f;

		btn_close.pixelInset = new Rect(widthpos2,heightpos2,width2,height2);
		
		int textsize = Mathf.FloorToInt(Screen.width*0.03f);
		float textWidth = (widthpos+width)*0.2f;
		float textHeight = (heightpos+height)*0.6f;
		briefingText.fontSize = textsize;
		briefingText.pixelOffset = new Vector2(textWidth,textHeight);
		// callMissionBriefing replaces this text with getMissionDescription when the panel opens.
		briefingText.text = "Saboteur\n\nA saboteur has leaked the position of our supply base,\nit is destroyed.\nWe need to rebuild it and quickly..\nfinal assault is starting soon,\nwe need our sppuply back!!";
			
		btn_close.enabled =false;
		frame.enabled = false;
		briefingText.enabled = false;
		briefingisOn = false;
		
	}
	
	void callMissionBriefing(){
		btn_close.enabled =true;
		frame.enabled = true;
		briefingText.enabled = true;
		briefingText.text = adataManager.getMissionDescription();
		briefingisOn = true;
	}
	
	void clearBriefing(){
		btn_close.enabled =false;
		frame.enabled = false;
		briefingText.enabled = false;
		briefingisOn = false;		
	}
	
	void goFactory(){
		Application.LoadLevel("mechbay");
	}
	
	void goMission(){
			Application.LoadLevel("defaultBattle");

	}
	
	/// <summary>
	/// Start must run before this is called, or briefingText is still null.
	/// </summary>
	public void updateDescriptionText(){
		briefingText.text = adataManager.getMissionDescription();
	}
}
