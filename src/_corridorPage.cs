/*
 * Drives the corridor scene, where the player picks one of two GUI buttons to choose the next
 * scene. Start finds the named doors, the camera start point and the door sound under the root,
 * parks the camera, builds and lays out the buttons, and applies the music setting. In tutorial
 * mode it hands the buttons to a tut_Corridor component and disables itself. Update waits for a
 * touch that begins on a button, plays the matching corridor animation from the fixed camera view,
 * starts a fade halfway through the clip and loads the chosen scene when the fade ends.
 */
using UnityEngine;

public class _corridorPage : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
		cam=Camera.main.transform;
		startTime=0.0f;
		
		// The search covers the whole hierarchy under the root; a name that matches twice keeps
		// the last match.
		Transform [] trans = gameObject.transform.root.GetComponentsInChildren<Transform>();
		
		corridor = transform.root.gameObject;
		
		foreach( Transform t in trans)
		{
			
			
			if(t.name == "missionControl_L_Door")
			{
				missionLDoor=t;
			}
			
			if(t.name == "missionControl_R_Door")
			{
				missionRDoor=t;	
			}
			
			if(t.name == "mechbay_L_Door")
			{
				mechLDoor=t;	
			}
			
			if(t.name == "mechbay_R_Door")
			{
				mechRDoor=t;	
			}
			if(t.name== "cameraSstartPosition")
			{
				camStartPoint=t;	
			}
			
			if(t.name =="doorsoundSource")
			{
				doorSound =new soundPlayer();
				doorSound.assignSource(t.GetComponent<AudioSource>());
			}
		}
		
		// camStartPoint must have been found by the loop above, or this line throws.
		cam.position=camStartPoint.position;
		
		callOptions();
		
		buttonSound = new soundPlayer();
		buttonSound.assignSource(transform.GetComponent<AudioSource>());
		
		adatamanager = GameObject.Find("mainCtrl").GetComponent<dataManager>();
		if(adatamanager.checkMusicSetting()==false)
		{
			adatamanager.TurnOffMusic();	
		}
		else
		{
			adatamanager.TurnOnMusic();	
		}
		
		if(adatamanager.NeedTutorial==true)
		{
			gameObject.AddComponent<tut_Corridor>();
			tut_Corridor theCtrl = gameObject.GetComponent<tut_Corridor>();
			theCtrl.setCorridorGUI(btn_mechbay,btn_missionControl);
			// Disabling the component stops Update, leaving Escape, touch selection and fading to
			// the tutorial component.
			enabled=false;//make following setting irrelevant for forcing player to choose the other button.
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// GetKey is true on every frame the key is held, so ReturnToTitle can be called
		// repeatedly.
		if(Input.GetKey(KeyCode.Escape))
		{
			backToTitle();	
		}
		
		
		if(hasMadeDecision==false)
		{
			if(Input.touchCount>0)
			{
				atouch = Input.touches[0];
				if(btn_missionControl.HitTest(atouch.position)==true && atouch.phase==TouchPhase.Began)
				{
					
					scnName ="missionCtrl";
					animName="missionCtrl";
				}
				
				// If a touch hits both buttons, this test runs second, so its names win.
				if(btn_mechbay.HitTest(atouch.position)==true && atouch.phase==TouchPhase.Began)
				{
					animName="mechbay";
					scnName ="mechbay";
				}
				
				// Only a Began touch on a button commits. The clip length is read once so the
				// timer below knows when half the animation has played.
				if((btn_missionControl.HitTest(atouch.position)==true || btn_mechbay.HitTest(atouch.position)==true) && atouch.phase==TouchPhase.Began) 
				{
					hasMadeDecision=true;
					animLength=corridor.animation.GetClip(animName).length;
					
					// hasMadeDecision keeps later frames from hit-testing the buttons destroyed
					// here.
					ClearOptions();
					
					if(adatamanager.checkFXSoundSetting()==true)
					{
						buttonSound.playAudio();
						doorSound.playAudio();
					}	
				}
			}
		}
		else
		{
			// The camera is pinned to the start point and Play is called every frame; startTime
			// stops growing once it reaches the clip length.
			cam.position=camStartPoint.position;
			cam.rotation= camStartPoint.rotation;
			corridor.animation.Play(animName);
			
			if(startTime < animLength)
			{
				startTime+=Time.deltaTime;
				// Example: a 2 second clip starts the fade once startTime passes 1 second.
				if(startTime>animLength*0.5f)
				{
					canFade=true;
				}
			}
		}
		
		//fade to black
		if(canFade == true)
		{
			// The fade object is created on the first fading frame and stepped from the next frame
			// on.
			if(afadeScreen == null)
			{
				afadeScreen = new fadetoblack();
			}
			else if(afadeScreen.isFadingDone()==false)
			{
				afadeScreen.fadeToblackRoutine();	
			}
			else
			{
				Application.LoadLevel(scnName);
			}
		}
		
	}
	
	void callOptions()
	{
		
		string frameAssetsName="GUIAssets/corridor/gui_corridor_frame";
		string btn_missionControlAssetsName="GUIAssets/corridor/gui_btn_missionControl";
		string btn_mechbayAssetsName="GUIAssets/corridor/gui_btn_mechbay";
		
		SelectionBackground= Instantiate(Resources.Load(frameAssetsName,typeof(GUITexture))) as GUITexture;
		btn_missionControl = Instantiate(Resources.Load(btn_missionControlAssetsName,typeof(GUITexture))) as GUITexture;
		btn_mechbay = Instantiate(Resources.Load(btn_mechbayAssetsName,typeof(GUITexture))) as GUITexture;
		
		// Example on a 1280x720 screen with a 400x200 frame inset: the ratio is 0.5, so the frame
		// is 512x256 at x 384, y 232, centred on the screen.
		float frameRatio=SelectionBackground.pixelInset.height/ SelectionBackground.pixelInset.width;
		float frameVarWidth = Screen.width*0.4f;
		float frameVarHeight = frameVarWidth*frameRatio;
		float frameVarX = Screen.width*0.5f-frameVarWidth*0.5f;
		float frameVarY = Screen.height*0.5f-frameVarHeight*0.5f;
		SelectionBackground.pixelInset = new Rect(frameVarX,frameVarY,frameVarWidth,frameVarHeight);
		
		float btn_mechbayRatio= btn_mechbay.pixelInset.height/ btn_mechbay.pixelInset.width;
		float btnVarWidth = Screen.width*0.25f;
		float btnVarHeight = btnVarWidth*btn_mechbayRatio;
		
		// Both buttons use the mechbay texture's ratio. With the example frame, x is
		// (384+512)*0.55 = 492.8, mission control y is 488*0.65 = 317.2 and mechbay y is 488*0.45
		// = 219.6.
		float btnVarX=(frameVarX+frameVarWidth)*0.55f;
		float btn_missionControlVarY =(frameVarY+frameVarHeight)*0.65f;
		float btn_mechbayVarY =(frameVarY+frameVarHeight)*0.45f;
		
		btn_missionControl.pixelInset = new Rect(btnVarX,btn_missionControlVarY,btnVarWidth,btnVarHeight);	
		btn_mechbay.pixelInset = new Rect(btnVarX,btn_mechbayVarY,btnVarWidth,btnVarHeight);	

	}
	
	void backToTitle()
	{
		adatamanager.ReturnToTitle();	
	}
	
	void ClearOptions()
	{
		Destroy(SelectionBackground.gameObject);
		Destroy(btn_mechbay.gameObject);
		Destroy(btn_missionControl.gameObject);
	}
	
	
	//Private Objects 
	Transform cam;
	Transform camStartPoint;
	Touch atouch;
	
	GameObject corridor;

	string animName;
	string scnName;
	float animLength;
	
	float startTime;
	
    fadetoblack afadeScreen;
	
	dataManager adatamanager;

	Transform missionLDoor;
	Transform missionRDoor;
	Transform mechLDoor;
	Transform mechRDoor;
	
	float openingSpeed;
	
	GUITexture SelectionBackground;
	GUITexture btn_missionControl;
	GUITexture btn_mechbay;
	
	bool hasMadeDecision;

	bool canFade;
	
	soundPlayer buttonSound;
	soundPlayer doorSound;
}
