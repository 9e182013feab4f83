/*
 * Runs the corridor tutorial as a small state machine. Start instantiates a GUI group, finds its
 * parts by child name and lays them out, and Update turns touches into step changes. Tapping next
 * walks Introduction, SkipExplaination, ButtonDescription and then Final, each step setting the
 * message, assistant picture and offsets before everything is laid out again. On Final, tapping
 * mission control fades out and loads missionCtrl. Tapping skip first marks the tutorial done in
 * dataManager and fades into corridor. setCorridorGUI must supply the corridor buttons before the
 * Final step's check runs.
 */
using UnityEngine;

public class tut_Corridor : MonoBehaviour {
	
	
	private enum TutSteps{Introduction,SkipExplaination,ButtonDescription,Final,Exiting};
	private TutSteps currentSteps;
	/// <summary>
	/// Holds the step last applied. Update compares it with currentSteps so that messages and
	/// layout are rebuilt only on the frame a step changes.
	/// </summary>
	private TutSteps chg_currentSteps;
	
	private GUITexture btn_skip;
	private GUIText tut_text;
	
	private GUITexture ass_pic;
	private GUITexture tut_frame;
	private GUITexture btn_next;
	
	private GameObject grp_tut;
	
	private GUITexture btn_missionCtrl;
	private GUITexture btn_mechbay;
	private float TutPosX;
	private float TutPosY;
	/// <summary>
	/// These are multipliers, not pixel offsets: GUIInitialPosioion multiplies the frame's far
	/// corner by them to place the assistant picture.
	/// </summary>
	private float AIM_PosX_offset;
	private float AIM_PosY_offset;
	private string msg;
	private fadetoblack anewFade;
	
	private bool canfade;
	
	private bool isleavingTutMode;
	
	// Use this for initialization
	void Start () {
	
		grp_tut = (GameObject)Instantiate(Resources.Load("GUIAssets/Tut_guiGroup"));
		currentSteps = TutSteps.Introduction;
		chg_currentSteps = TutSteps.Introduction;
		
		
		Transform[] trans = grp_tut.GetComponentsInChildren<Transform>();
		
		foreach(Transform tr in trans)
		{
			
			// Parts are found by exact child name, and a name not found leaves its field null.
			if(tr.name== "Assistant_pic"){
				ass_pic = tr.guiTexture;
			}
			
			if(tr.name== "btn_skip"){
				btn_skip = tr.guiTexture;
			}
			if(tr.name == "tut_text"){
				
				tut_text = tr.guiText;
			}
			
			if(tr.name =="btn_next"){
				
				btn_next = tr.guiTexture;
			}
			
			if(tr.name =="tut_messageframe"){
				tut_frame = tr.guiTexture;
			}

		}	
	
	// setInitialMsg has to run before the layout because it sets TutPosX and TutPosY, the base
	// position for every element.
	setInitialMsg();
	GUIInitialPosioion();
	}
	// Update is called once per frame
	void Update () {
	
		//Checking for touches:
		
		if(Input.touchCount>0){
		
			// Only the first touch is read, and each check requires TouchPhase.Began, so a held
			// finger counts once.
			Touch touch = Input.touches[0];
			
			if(btn_next.HitTest(touch.position)&& touch.phase ==TouchPhase.Began){
				
				// Final and Exiting have no further step through next.
				if(currentSteps == TutSteps.Introduction){
					
					currentSteps = TutSteps.SkipExplaination;
					
				}else if(currentSteps == TutSteps.SkipExplaination)
				{	
					currentSteps = TutSteps.ButtonDescription;
				}
				else if (currentSteps == TutSteps.ButtonDescription)
				{
					currentSteps = TutSteps.Final;
				}
				
				
			}
			
			
			if(currentSteps == TutSteps.Final
			&& btn_missionCtrl.HitTest(touch.position) && touch.phase ==TouchPhase.Began ){
					canfade = true;
			}
			
			
			
			// Skip is ignored once the mission-control fade has started, and choosing skip moves
			// the step to Exiting so the Final check can no longer pass. The two exits therefore
			// never both run.
			if(!canfade &&btn_skip.HitTest(touch.position)&& touch.phase ==TouchPhase.Began){
				isleavingTutMode = true;
				currentSteps = TutSteps.Exiting;
				
			}
		}	

		if(chg_currentSteps != currentSteps)
		{	
			chg_currentSteps = currentSteps;
			switch(currentSteps)
			{
				case TutSteps.Introduction:
					setInitialMsg();
				
				break;
				case TutSteps.SkipExplaination:
					setSkipMsg();
				
				break;
				
				case TutSteps.ButtonDescription:
					setBtnMsg();
				
				break;
			
				case TutSteps.Final:
					setFinalMsg();
					btn_next.enabled = false;
				break;
				
				case TutSteps.Exiting:
					ExitingTutorial();
				break;
			}
			
			// New offsets and text take effect only through this layout call, so every step change
			// re-lays out all elements.
			GUIInitialPosioion();
		}
		
		
		// The fade object is created once and advanced each frame until it reports done, and then
		// the level loads.
		if(canfade)
		{
			if(anewFade == null)
				anewFade = new fadetoblack();
			
			if(!anewFade.isFadingDone())
			{
				anewFade.fadeToblackRoutine();
			}else if(anewFade.isFadingDone())
			{
				Application.LoadLevel("missionCtrl");
			}
		}
		
		if(isleavingTutMode)
		{
			// Runs every frame while leaving, so the dataManager writes repeat until the fade
			// finishes and corridor loads.
			reloadLevel();
		}
	
	
	}
	
	public void setCorridorGUI(GUITexture btnMbay,GUITexture btnMctrl)
	{
				btn_mechbay = btnMbay;
				btn_missionCtrl = btnMctrl;
		
				// These offsets place the assistant at a quarter of the frame's right-edge x and
				// exactly at its top-edge y.
				AIM_PosX_offset = 0.25f;
				AIM_PosY_offset = 1.0f;
	}
	
	void ExitingTutorial()
	{
		msg = "Exiting tutorial mode now....\n Please wait...";
		
		
		AIM_PosX_offset = 0.25f;
		AIM_PosY_offset = 1.0f;
	}
	
	void reloadLevel()
	{
	
		// Needs a GameObject named mainCtrl with a dataManager. It clears NeedTutorial and selects
		// mission detail 0 before fading into corridor.
		dataManager adataManager = GameObject.Find("mainCtrl").GetComponent<dataManager>();
		adataManager.NeedTutorial = false;
		adataManager.setCurrentMissionDetail(0);
		if(anewFade == null)
				anewFade = new fadetoblack();
		
			if(!anewFade.isFadingDone())
			{
				anewFade.fadeToblackRoutine();
			}else if(anewFade.isFadingDone())
			{
				Application.LoadLevel("corridor");
			}
		
	}
	
	void setBtnMsg()
	{
		 msg = "This is the corridor,there are 2 \n places you can go from here\n One is Mission Control and \n another is Mechbay .";
		
		
		// Example on a 1200x600 screen: the frame spans x 12 to 432, so 1.7 places the assistant
		// at x 734.4, to the right of the frame.
		AIM_PosX_offset = 1.7f;
		AIM_PosY_offset = 0.5f;
		ass_pic.texture = Resources.Load("Textures/facing_tilt_left",typeof(Texture))as Texture;
		
		
	}
	
	void setInitialMsg()
	{
		
		msg = "Welcome to Command Center,\n I am AI Module 289, You may call \nme AIM.\nI will be showing you around \n this base";
		// On 1200x600 the frame's corner sits at (12, 300).
		TutPosX = Screen.width*0.01f;
		TutPosY = Screen.height*0.5f;
	}
	
	void setSkipMsg()
	{
		msg ="Should you wish to leave this \n tutorial anytime , just tap skip \n button and tutorial mode will \n end.";
		
		AIM_PosX_offset = 0.25f;
		AIM_PosY_offset = 0.35f;
		ass_pic.texture = Resources.Load("Textures/lookup_left",typeof(Texture))as Texture;
		
	}
	
	void setFinalMsg()
	{
		msg = "First,let's get familiar with\n Mission Control,please tap on \n button labeled Mission Control";
		AIM_PosX_offset = 1.55f;
		AIM_PosY_offset = 0.7f;
		
		ass_pic.texture = Resources.Load("Textures/facing_tilt_left",typeof(Texture))as Texture;
		
	
	}
	
	
	
	/// <summary>
	/// Lays out the frame, text, assistant picture, skip and next buttons from TutPosX, TutPosY and
	/// the screen width. Skip and next sit below the frame, 1.2 of their own heights under its
	/// bottom edge, with skip at the frame's left edge and next flush with its right edge.
	/// </summary>
	void GUIInitialPosioion()
	{
	
		//GUIFrame: 
		//Get Ratio
		float assetRatio = tut_frame.pixelInset.height/tut_frame.pixelInset.width;
		//Set Width
		float width = Screen.width*0.35f;
		//Set Height 
		float height = width*assetRatio;
		//Set PosX and PosY: also it's position is base frame.
		float posX =TutPosX;
		float posY = TutPosY;
		
		tut_frame.pixelInset = new Rect(posX,posY,width,height);
		
		//Texeting:
		
		int fontsize = Mathf.RoundToInt(Screen.width*0.025f);
		
		// The text offset scales the frame position instead of adding a margin: a frame at (12,
		// 300) gives offset (15, 450).
		int txt_posX = Mathf.RoundToInt(posX*1.25f);
		int txt_posY = Mathf.RoundToInt(posY*1.5f);
		
		tut_text.pixelOffset = new Vector2(txt_posX,txt_posY);
		tut_text.fontSize = fontsize;
		
		tut_text.text = msg;
		
		//AssistantPicture
		//Get Ratio
		float ass_assetratio = ass_pic.pixelInset.height/ass_pic.pixelInset.width;
		//SetWidth
		float ass_width = Screen.width*0.15f;
		//Set Height
		float ass_height = ass_width*ass_assetratio;
		//Set PosX PosY
		float ass_posX = (posX+width)*AIM_PosX_offset;
		// The vertical offset multiplies the frame's top y. For example, 0.5 with posY 300 and
		// height 200 gives 250.
		float ass_posY = (posY+height)*AIM_PosY_offset;
		
		
		
		ass_pic.pixelInset = new Rect(ass_posX,ass_posY,ass_width,ass_height);
		
		
	
		//Skip:
		
		//Get Ratio
		float skip_assetRatio = btn_skip.pixelInset.height/btn_skip.pixelInset.width;
		//Set Width
		float skip_width = Screen.width*0.1f;
		//Set Height
		float skip_height = skip_width*skip_assetRatio;
		//Set PosX
		float skip_posX =posX;
		//Set PosY
		float skip_posY = posY-skip_height*1.20f;
		
		//Apply it 
		btn_skip.pixelInset = new Rect(skip_posX,skip_posY,skip_width,skip_height);
		
		//Next:
		
		//Get Ratio
		float next_assetRatio = btn_next.pixelInset.height/btn_next.pixelInset.width;
		//Set Width
		float next_width = Screen.width*0.1f;
		//Set Height
		float next_height = next_width*next_assetRatio;
		//Set PosX
		float next_posX =(posX+width)-next_width;
		//Set PosY
		float next_posY = posY-next_height*1.20f;
		
		//Apply it 
		btn_next.pixelInset = new Rect(next_posX,next_posY,next_width,next_height);
		
	}
	

}
