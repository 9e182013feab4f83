/*
 * Runs an in-game options menu built from GUITexture children of the "gui_optionMenu" object. A
 * corner toggle opens a panel with music and sound switches and surrender, title and exit choices,
 * and each choice is confirmed in a message box. initOption must run before OptionRoutine: it
 * finds elements by name, lays them out from the screen size, hides them and loads the stored
 * audio settings. OptionRoutine acts only on a tap ending this frame and moves between closed,
 * panel open, and message box open with a pending decision. In the "defaultBattle" level, opening
 * pauses a _battleCtrl_mk2 and hides its GUI, and closing restores the status saved on opening.
 */
using System.Timers;
using UnityEngine;

public class OptionCtrl {
    private enum Decision {None, Surrender, Title, Exit};

    /// <summary>
    /// The choice waiting for confirmation in the message box; None when nothing is pending.
    /// </summary>
    private Decision adecision;

    private GameObject optionGrp;
    
    private GUITexture music;
    private GUITexture sound;
    
    private GUITexture btn_title;
    private GUITexture btn_exitgame;
    private GUITexture btn_cancel;
    private GUITexture btn_surrender;
    private GUITexture btn_optionToggle;

    private GUITexture btn_Msgconfirm;
    private GUITexture btn_Msgcancel;
    private GUITexture MsgGroup;

    private bool SoundisOn;
    private bool MusicisOn;
    private bool OptionMenuIsOn;
    private bool OptionIsRunning;
    private bool MsgIsOn;
    
    private dataManager adataManager;

    private _battleCtrl_mk2 aControl;
    /// <summary>
    /// Game status captured before the menu pauses the battle, and given back by hideOptionMenu.
    /// </summary>
    private GameStatus previousStatus;
    
    public void initOption()
    {
        optionGrp = GameObject.Find("gui_optionMenu");
        GUIElement[] gt = optionGrp.GetComponentsInChildren<GUIElement>();

        foreach (GUIElement g in gt)
        {
            if (g.transform.name == "btn_ExitGame") btn_exitgame = g as GUITexture;
            if (g.transform.name == "btn_option_cancel") btn_cancel = g as GUITexture;
            if (g.transform.name == "btn_optionToggle") btn_optionToggle = g as GUITexture;
            if (g.transform.name == "btn_music") music = g as GUITexture;
            if (g.transform.name == "btn_sound") sound = g as GUITexture;
            if (g.transform.name == "btn_returnTitle") btn_title = g as GUITexture;
            if (g.transform.name == "optionMsgboxframe") MsgGroup = g as GUITexture;
            if (g.transform.name == "btn_optionCancel") btn_Msgcancel = g as GUITexture;
            if (g.transform.name == "btn_optionConfirm") btn_Msgconfirm = g as GUITexture;
            if (g.transform.name == "btn_surrender") btn_surrender = g as GUITexture;
        }

        // Outside "defaultBattle" aControl stays null, so every pause, resume and battle-GUI call
        // in this class is skipped.
        if(Application.loadedLevelName == "defaultBattle")
        {
            aControl = Object.FindObjectOfType(typeof(_battleCtrl_mk2)) as _battleCtrl_mk2;
            previousStatus = aControl.getGameStatus();
        }

        adataManager = GameObject.Find("mainCtrl").GetComponent<dataManager>();
        
        //rearrange and hide all elements
        ArrangeOptionGUI();
        // Runs after layout and disables everything but the toggle; in the battle level it also
        // reapplies the status just read and calls ShowAllGUI.
        hideOptionMenu();
        ArrangeMsgbox();

        MusicisOn = adataManager.checkMusicSetting();
        SoundisOn = adataManager.checkFXSoundSetting();

        MsgIsOn = false;
        OptionIsRunning = false;
        OptionMenuIsOn = false;
        adecision = Decision.None;
    }
    
    public void OptionRoutine()
    {
        // Only a first touch in its Ended phase counts as a tap, so each finger lift is handled
        // once and frames without one return at once.
        Vector3? tapPos = null;


        if(Input.touchCount > 0)
        {
            Touch t = Input.touches[0];

            if(t.phase == TouchPhase.Ended)
            {
                tapPos = t.position;
            }
        }

        if (!tapPos.HasValue) return;
        Vector3 actualpos = tapPos.Value;
        if (btn_optionToggle.HitTest(actualpos)) // when the optional button toggle is hit
        {

            if (OptionMenuIsOn)
            {
                hideOptionMenu();
                hideMsgbox();
                OptionMenuIsOn = false;
                OptionIsRunning = false;
                Debug.Log("HIDE Option!");
                if (aControl != null)
                {
                    aControl.getCurrentCollection().ShowAllGUI();
                }
            }

            else if (!OptionMenuIsOn)
            {
                if(aControl != null)
                {
                    // Saved before showOptionMenu sets Pause, so closing returns the game to its
                    // earlier status rather than to Pause.
                    setPreviousStatus(aControl.getGameStatus());
                }
                checkMusicStatus();
                checkSoundStatus();
                showOptionMenu();
                OptionIsRunning = true;
                OptionMenuIsOn = true;
                Debug.Log("SHOW Option!");
            }

        }

        //decisions made when the option menu is ON
        if (OptionMenuIsOn && !MsgIsOn && btn_cancel.HitTest(actualpos)) // press cancel to escape
        {
            hideOptionMenu();
            OptionIsRunning = false;
            OptionMenuIsOn = false;
            Debug.Log("HIDE Option!");
        }

        if (!OptionMenuIsOn && !MsgIsOn) return; //exit check when options not on

        if (!MsgIsOn)
        {
            if (music.HitTest(actualpos)) // music switching
            {
                MusicStatusChange();
            }

            if (sound.HitTest(actualpos)) // sound switching
            {
                SoundStatusChange();
            }

            // The level check comes first, so in "mechbay", where the surrender button was
            // destroyed, it is never hit-tested.
            if (Application.loadedLevelName == "defaultBattle" && btn_surrender.HitTest(actualpos)) // surrender
            {
                adecision = Decision.Surrender;
                // Passing true keeps the game paused while the choice awaits confirmation; MsgIsOn
                // then routes later taps to the message box.
                hideOptionMenu(true);
                showMsgbox();
            }

            if (btn_title.HitTest(actualpos)) /// return to title option
            {
                adecision = Decision.Title;
                hideOptionMenu(true);
                showMsgbox();
            }

            if (btn_exitgame.HitTest(actualpos)) // exit the game
            {
                adecision = Decision.Exit;
                hideOptionMenu(true);
                showMsgbox();
            }
        }

        else if (MsgIsOn)
        {
            // Surrender loads the "corridor" level, Title sets NeedTutorial and calls the data
            // manager's ReturnToTitle, and Exit quits the application.
            if (btn_Msgconfirm.HitTest(actualpos)) // Select an Decision Confirmantion
            {
                switch (adecision)
                {
                    case Decision.Surrender:
                        returnToCorridor();
                        break;
                    case Decision.Title:
                        returnToTitle();
                        break;
                    case Decision.Exit:
                        endGame();
                        break;
                }

            }

            if (btn_Msgcancel.HitTest(actualpos)) // cancelling a decision
            {
                // Backing out re-enables the panel without pausing again, since the game is still
                // paused from when the panel opened.
                hideMsgbox();
                showOptionMenu(true);
                adecision = Decision.None;
            }
        }
    }
    
    /// <summary>
    /// Disables every element except the toggle, picked out by name; unless dontResumeGame is true,
    /// the battle gets its saved status back and its GUI is shown again.
    /// </summary>
    private void hideOptionMenu(bool dontResumeGame = false)
    {
        GUIElement[] gt = optionGrp.GetComponentsInChildren<GUIElement>();
        foreach (GUIElement g in gt)
        {
            if (g.name != "btn_optionToggle") g.enabled = false;
        }
        if (aControl != null && !dontResumeGame)
        {
            aControl.setGameStatus(previousStatus);
            aControl.getCurrentCollection().ShowAllGUI();
        }
    }
    
    private void showOptionMenu(bool dontResume = false)
    {
        GUIElement[] gt = optionGrp.GetComponentsInChildren<GUIElement>();
        if (aControl != null && !dontResume)
        {
            aControl.setGameStatus(GameStatus.Pause);
            aControl.getCurrentCollection().HideAllGUI();
        }
        foreach (GUIElement g in gt)
        {
            g.enabled = true;
        }
        // The message-box parts are children of the same group and were just enabled with
        // everything else, so they are hidden again here.
        hideMsgbox();
    }

    private void returnToTitle()
    {
        adataManager.NeedTutorial = true;
        adataManager.ReturnToTitle();
    }

    private void returnToCorridor()
    {
        Application.LoadLevel("corridor");
    }
    
    private void endGame()
    {
        Application.Quit();
    }

    private void setPreviousStatus(GameStatus astatus)
    {
        previousStatus = astatus;
    }
    
    /// <summary>
    /// Refreshes the cached flag and the icon texture from the data manager's stored setting;
    /// checkSoundStatus does the same for sound.
    /// </summary>
    private void checkMusicStatus()
    {
        bool check_ON = true;
	    MusicisOn = adataManager.checkMusicSetting ();
        string filepath_ON = "Textures/GUIS/Option/music_on";
        string filepath_OFF = "Textures/GUIS/Option/music_off";

        switch (MusicisOn)
        {
            case false:
                music.texture = Resources.Load(filepath_OFF) as Texture;
                break;

            case true:
                if (MusicisOn == check_ON)
                {
                    music.texture = Resources.Load(filepath_ON) as Texture;
                }
                break;
        }
    }

    private void checkSoundStatus()
    {
        bool check_ON = true;
        SoundisOn = adataManager.checkFXSoundSetting();
        string filepath_ON = "Textures/GUIS/Option/sound_on";
        string filepath_OFF = "Textures/GUIS/Option/sound_off";

        switch (SoundisOn)
        {
            case false:
                sound.texture = Resources.Load(filepath_OFF) as Texture;
                break;

            case true:
                if (SoundisOn == check_ON)
                {
                    sound.texture = Resources.Load(filepath_ON) as Texture;
                }
                break;
        }
    }

    /// <summary>
    /// The stored setting, not the cached MusicisOn, decides which way the switch flips, so the
    /// icon and the data manager end up agreeing even if the cache was out of date.
    /// </summary>
    private void MusicStatusChange()
    {
        string filepath_ON = "Textures/GUIS/Option/music_on";
        string filepath_OFF = "Textures/GUIS/Option/music_off";

        if (adataManager.checkMusicSetting() == true)
        {
            music.texture = Resources.Load(filepath_OFF) as Texture;
            MusicisOn = false;
            adataManager.TurnOffMusic();
        }

        else if (adataManager.checkMusicSetting() == false)
        {
            music.texture = Resources.Load(filepath_ON) as Texture;
            MusicisOn = true;
            adataManager.TurnOnMusic();
        }
    }

    private void SoundStatusChange()
    {
        string filepath_ON = "Textures/GUIS/Option/sound_on";
        string filepath_OFF = "Textures/GUIS/Option/sound_off";

        if (adataManager.checkFXSoundSetting() == true)
        {
            sound.texture = Resources.Load(filepath_OFF) as Texture;
            SoundisOn = false;
            adataManager.TurnOffSoundFX();
        }

        else if (adataManager.checkFXSoundSetting() == false)
        {
            sound.texture = Resources.Load(filepath_ON) as Texture;
            SoundisOn = true;
            adataManager.TurnOnSoundFX();
        }
    }

    private void showMsgbox()
    {
        MsgGroup.enabled = true;
        btn_Msgcancel.enabled = true;
        btn_Msgconfirm.enabled = true;
        MsgIsOn = true;
    }

    private void hideMsgbox()
    {
        MsgGroup.enabled = false;
        btn_Msgcancel.enabled = false;
        btn_Msgconfirm.enabled = false;
        MsgIsOn = false;
    }

    public bool isOptionRunning() { return OptionIsRunning; }

	private void ArrangeMsgbox()
	{
		// msgbox arrangement

		float hwratio = MsgGroup.pixelInset.height/MsgGroup.pixelInset.width;
		
		// The box keeps the height-to-width ratio of its authored pixelInset while its width
		// becomes 25 percent of the screen, centred. Example: on a 1000 by 800 screen with a 400
		// by 200 inset the ratio is 0.5, giving 250 by 125 at (375, 337.5).
		float newwidth = Screen.width*0.25f;
		float newheight = newwidth*hwratio;
		
		float xpos = Screen.width*0.5f - (newwidth*0.5f);
		float ypos = Screen.height*0.5f - (newheight*0.5f);
		
		MsgGroup.pixelInset = new Rect(xpos, ypos, newwidth, newheight);
		
		// button arrangement for msgbox
		
		float btn_hwratio = btn_Msgcancel.pixelInset.height/btn_Msgcancel.pixelInset.width;
		
		// Buttons are 15 percent of the screen wide and keep the cancel button's own ratio; their
		// positions are fractions of the box's right-edge x and top-edge y, so they scale with
		// both the box's size and its position.
		float btn_width = Screen.width*0.15f;
		float btn_height = btn_width*btn_hwratio;
		
		float confirm_xpos = (xpos + newwidth)*0.59f;
		float cancel_xpos = (xpos + newwidth)*0.77f;
		float affect_y = (ypos + newheight)*0.45f;
		
		btn_Msgconfirm.pixelInset = new Rect(confirm_xpos, affect_y, btn_width, btn_height);
		btn_Msgcancel.pixelInset = new Rect(cancel_xpos, affect_y, btn_width, btn_height);
		
	}
	
	private void ArrangeOptionGUI()
	{
		// option button toggle
		float hwratio = btn_optionToggle.pixelInset.height/btn_optionToggle.pixelInset.width;	
		
		// The toggle is 5 percent of the screen width, with its rect ending exactly at
		// Screen.width and Screen.height.
		float newwidth = Screen.width*0.05f;
		float newheight = newwidth*hwratio;
		
		float xpos = Screen.width - newwidth;
		float ypos = Screen.height - newheight;
		
		btn_optionToggle.pixelInset = new Rect(xpos,ypos, newwidth, newheight);
		
		// option menu arrangement
		GUIElement[] gt = optionGrp.GetComponentsInChildren<GUIElement>();
        // With no "optionmenuback" child this stays null, and reading its pixelInset below then
        // throws.
        GUITexture optionmenuback = null;
        
        foreach(GUIElement g in gt)
        {
        	if(g.name == "optionmenuback")
        	{
        		optionmenuback = g as GUITexture;
        	}
        }
        
        // option menu background arrangement
        hwratio = optionmenuback.pixelInset.height/optionmenuback.pixelInset.width;	
		
		// The panel is 40 percent of the screen width, keeps its authored aspect ratio and is
		// centred; the controls below are placed as fractions of its right edge (xpos + newwidth)
		// and top edge (ypos + newheight).
		newwidth = Screen.width*0.4f;
		newheight = newwidth*hwratio;
		
		xpos = Screen.width*0.5f - newwidth*0.5f;
		ypos = Screen.height*0.5f - newheight*0.5f;
		
		
		optionmenuback.pixelInset = new Rect(xpos, ypos, newwidth, newheight);
        
        // button cancel arrangement
        float btn_hwratio = btn_cancel.pixelInset.height/btn_cancel.pixelInset.width;	
		
		float btn_width = Screen.width*0.025f;
		float btn_height = btn_width*btn_hwratio;
        
        // For a 400 by 200 panel on a 1000 by 800 screen, the right edge is 700 and the top edge
        // 500, which puts cancel at (668.5, 460).
        float btn_xpos = (xpos+ newwidth)*0.955f;
        float btn_ypos = (ypos + newheight)*0.92f;
		
		btn_cancel.pixelInset = new Rect(btn_xpos, btn_ypos, btn_width, btn_height);
		
		// sound and music button
		btn_hwratio = sound.pixelInset.height/sound.pixelInset.width;	
		
		btn_width = Screen.width*0.38f;
		btn_height = btn_width*btn_hwratio;
        
        // Music sits above sound; both use the x at 47 percent of the panel's right edge and are
        // 38 percent of the screen wide.
        float lefttab_xpos = (newwidth + xpos)*0.47f;
        
        float music_ypos = (newheight + ypos)*0.75f;
        float sound_ypos = (newheight + ypos)*0.58f;
        
        music.pixelInset = new Rect(lefttab_xpos, music_ypos, btn_width, btn_height);
        sound.pixelInset = new Rect(lefttab_xpos, sound_ypos, btn_width, btn_height);
        
        // four choice buttons
        
        btn_hwratio = btn_title.pixelInset.height/btn_title.pixelInset.width;	
		
		btn_width = Screen.width*0.15f;
		btn_height = btn_width*btn_hwratio;
		
		lefttab_xpos = (xpos + newwidth)*0.5f + (btn_width*0.52f);
		
		float btn_groundY = ypos + newheight;
		
		// The three choices stack downward from surrender to exit, in steps of 10 percent of the
		// panel's top-edge y.
		float surrender_ypos = btn_groundY*0.45f;
		float title_ypos = btn_groundY*0.35f;
		float exit_ypos = btn_groundY*0.25f;
		
		btn_surrender.pixelInset = new Rect(lefttab_xpos, surrender_ypos, btn_width, btn_height);
		btn_title.pixelInset = new Rect(lefttab_xpos, title_ypos, btn_width, btn_height);
		btn_exitgame.pixelInset = new Rect(lefttab_xpos,exit_ypos, btn_width, btn_height);
		
		if(Application.loadedLevelName == "mechbay")
		{
			// Destroyed rather than disabled, so showOptionMenu, which enables every child it
			// finds, cannot bring it back in this level.
			Object.Destroy(btn_surrender.gameObject); //kill the surrender button!
		}
	}
}
