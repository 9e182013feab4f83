/*
 * Shows the end screen with two buttons: one opens a web link and the other quits after a fade to
 * black. Start finds the GUITextures by name, stretches the ending image over the screen and sizes
 * the buttons from the screen size while keeping each texture's aspect ratio. Update reads ended
 * touches and runs the fade.
 */
using UnityEngine;

public class _endScnCtrl : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
		amanage = FindObjectOfType(typeof(dataManager)) as dataManager;
		
		// All GUITextures in the scene are matched by object name; if any of the three is missing,
		// the layout below throws.
		GUITexture [] atexCollections = FindObjectsOfType(typeof(GUITexture)) as GUITexture[];
		
		scnMusic =new soundPlayer();
		scnMusic.assignSource(GameObject.Find("scnMusic").GetComponent<AudioSource>());

		foreach(GUITexture atex in atexCollections)
		{
			if(atex.transform.name == "ending_gui")
			{
				endScreen= atex;	
			}
			
			if(atex.transform.name == "btn_googleapp")
			{
				btn_googleApp=atex;	
			}
			
			if(atex.transform.name == "btn_exitgame")
			{
				btn_exitGame=atex;	
			}
		}
		
		// The offsets reduce to zero, so the image covers the screen from the bottom-left corner.
		endScreen.pixelInset = new Rect(-Screen.width+Screen.width,-Screen.height+Screen.height,Screen.width,Screen.height);
		
		
		float btn_googleAppRatio=btn_googleApp.pixelInset.height/btn_googleApp.pixelInset.width;
		float btn_googleAppVarWidth=Screen.width*0.25f;
		float btn_googleAppVarHeight=btn_googleAppRatio*btn_googleAppVarWidth;
		// Example at 1280x720: the link button is 320 wide at x 640-208 = 432, y 252; the exit
		// button below is 192 wide at x 505.6, y 72.
		float btn_googleAppVarX=Screen.width*0.5f -btn_googleAppVarWidth*0.65f;
		float btn_googleAppVarY=Screen.height*0.35f;
		
		btn_googleApp.pixelInset = new Rect(btn_googleAppVarX,btn_googleAppVarY,btn_googleAppVarWidth,btn_googleAppVarHeight);
		
		float btn_exitGameRatio=btn_exitGame.pixelInset.height/btn_exitGame.pixelInset.width;
		float btn_exitGameVarWidth=Screen.width*0.15f;
		float btn_exitGameVarHeight=btn_exitGameVarWidth*btn_exitGameRatio;
		float btn_exitGameVarX=Screen.width*0.5f -btn_exitGameVarWidth*0.7f;
		float btn_exitGameVarY=Screen.height*0.1f;
		
		btn_exitGame.pixelInset = new Rect(btn_exitGameVarX,btn_exitGameVarY,btn_exitGameVarWidth,btn_exitGameVarHeight);
			
		currentIndex=0;
		chg_currentIndex=-1;
			
		canfade=false;
		afade=new fadetoblack();
		
		
	}
	
	void Update()
	{
		Vector3 ? atouchPoint =null;
		// Only the first touch is read, and only in its Ended phase.
		if(Input.touchCount>0 && Input.touches[0].phase==TouchPhase.Ended)
		{
			atouchPoint=Input.touches[0].position;	
		}
		
		
		if(atouchPoint.HasValue)
		{
			Vector3 pos = atouchPoint.Value;
			if( btn_googleApp.HitTest(pos)==true)
			{
				// The link opens on each ended touch on the button, and the scene keeps running.
				GoToGoogle();
			}
			if(btn_exitGame.HitTest(pos)==true)
			{
				canfade=true;
			}
		}
		
		// canfade is never cleared, so the fade advances every frame and Application.Quit is
		// called once it is done.
		if(canfade==true)
		{
			if(afade.isFadingDone()==false)
			{
				afade.fadeToblackRoutine();	
			}
			else
			{
				ExitGame();
			}
		}
	}
	
	void ExitGame()
	{
		Application.Quit();
	}
	void GoToGoogle()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.WarIsland_v1");
	}

	GUITexture endScreen;
	GUITexture btn_googleApp;
	GUITexture btn_exitGame;
	int currentIndex;
	int chg_currentIndex;
	fadetoblack afade;
	bool canfade;
	dataManager amanage;
	soundPlayer scnMusic;
}
