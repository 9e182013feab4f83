using UnityEngine;

// controlling the button slot in Save Slot Menu
public class saveslot {

	int slotCount;
	int slotIndex;
	int ClearIndex;
	
	Touch atouch;
	
	GUITexture[] gui_slot; 					// button asset, container
	GUITexture[] gui_btnClear;				// button to clear a slot
	GUIText[] gui_playerRPs;				// Information
	GUIText[] gui_playerStage;				// Information
	GUIText[] gui_playerName;				// Information
	
	bool HasPickedASlot;					// set to true  when choosing a slot, under this condition , the Save Game Gui will close it self and Proceed to the GUI
	bool HasPickedBtn;						// set to true  when the player has pressed the clear button.
	bool isCreatingNew;						// when isSlotPicked and this is true, it's mean the player has chosen a new slot and should create a new profile
	
	public saveslot()
	{
		
	}
	
	// initialize all the GUI, first instance the array accordingly, then the StartUp Method then GUI Instantiation
	public void initSaveSlotGUI(int Count)
	{
		slotCount = Count;
		gui_slot = new GUITexture[slotCount];
		gui_playerRPs = new GUIText[slotCount];
		gui_playerStage = new GUIText[slotCount];
		gui_playerName = new GUIText[slotCount];
		gui_btnClear = new GUITexture[slotCount];
		instanceSaveSlot();
		instanceSaveInformation();
	}
	// should be callled constantly frequently
	public void SaveSlotOperation()
	{
		
		if(Input.touchCount > 0)
		{
			atouch = Input.touches[0];
			// If two slots overlap the touch, the later index wins.
			for(int i = 0; i <slotCount; i++)
			{
				if(gui_slot[i].HitTest(atouch.position) && atouch.phase == TouchPhase.Began)
				{
					HasPickedASlot = true;
					slotIndex = i;
					isCreatingNew = gui_btnClear[i] == null;
				}
				
			}
		
			for(int i = 0; i <slotCount; i++)
			{
				// Cleared slots hold null, so they are skipped.
				if(gui_btnClear[i] != null && gui_btnClear[i].HitTest(atouch.position) && atouch.phase == TouchPhase.Began)
				{
					HasPickedBtn = true;
					ClearIndex = i;
				}
				
			}
		}
	}
	// hide save slot
	public void hideSlot()
	{
		for(int i = 0; i < slotCount; i++)
		{
			
			Object.Destroy(gui_slot[i].gameObject);
			Object.Destroy(gui_playerName[i].gameObject);
			Object.Destroy(gui_playerRPs[i].gameObject);
			Object.Destroy(gui_playerStage[i].gameObject);
			if(gui_btnClear[i] != null)
			{
				Object.Destroy(gui_btnClear[i].gameObject);
			}
			
			
		}
	}
	// show save slot
	public void showSlot()
	{
		instanceSaveSlot();
		instanceSaveInformation();
	}
	
	public int getSlotIndex()
	{
		return slotIndex;
	}
	
	public int getClearIndex()
	{
		return ClearIndex;
	}
	
	public bool HasClickedClrBtn()
	{
		return HasPickedBtn;
	}
	
	public bool isSlotPicked()
	{
		return HasPickedASlot;
	}
	
	public bool ShouldCreateNewSave()
	{
		return isCreatingNew;
	}
	
	/// <summary>
	/// The index must be below the count given to initSaveSlotGUI; a slot not marked new gains a
	/// clear button, and repeated calls add another each time.
	/// </summary>
	public void writeSlot(int index, string playerName, int aRPVal, int aStage, bool isNew)
	{
		gui_playerName[index].text = playerName;
		gui_playerRPs[index].text = aRPVal.ToString();
		gui_playerStage[index].text = aStage.ToString();
		
		if(isNew == false)
		{
			instanceClearSaveButton(index);
		}
	}
	
	/// <summary>
	/// Must be called after each handled pick or clear, since SaveSlotOperation never lowers the
	/// flags.
	/// </summary>
	public void resetStatus()
	{
		HasPickedASlot = false;
		isCreatingNew = false;
		HasPickedBtn = false;
	}
	
	void KillClrBtn(int index)
	{
		Object.Destroy(gui_btnClear[index].gameObject);
		gui_btnClear[index] = null;
		
	}
	
	// create a GUI Element based on the Count
	void instanceSaveSlot()
	{
	    string path= "GUIAssets/saveSlot";
		
		float new_width = Screen.width * 0.5f;
		float new_height = Screen.height * 0.25f;
		float off_Y = Screen.height * 0.7f;
		float off_X = Screen.width * 0.5f - new_width * 0.5f;
		
		for(int i = 0; i < slotCount; i++)
		{
			GUITexture slotInstance = Object.Instantiate(Resources.Load(path , typeof(GUITexture))) as GUITexture;
			
			if(i == 0)
			{
				slotInstance.pixelInset = new Rect(off_X, off_Y, new_width, new_height);
			}
			else
			{
				// Each slot sits below the previous one with a gap of 35% of a slot height; e.g.
				// on a 800 high screen slots are 200 high at y 560, 290, 20.
				off_Y = gui_slot[i - 1].guiTexture.pixelInset.y - new_height - (new_height * 0.35f);
				slotInstance.pixelInset = new Rect(off_X, off_Y, new_width, new_height);
			}
			gui_slot[i] = slotInstance;
		}
	}
	
	void instanceSaveInformation()
	{
		
		string path = "GUIAssets/saveslot_text";
		
		int fontSize = 40;
		
		for(int i = 0; i < slotCount; i++)
		{
			float off_X_1, off_Y_1, off_X_2,off_Y_2;
			off_X_1 = gui_slot[i].pixelInset.x + gui_slot[i].pixelInset.width * 0.3f;
			off_Y_1 = gui_slot[i].pixelInset.y + gui_slot[i].pixelInset.height * 0.8f;
			
			off_X_2 = gui_slot[i].pixelInset.x + gui_slot[i].pixelInset.width * 0.65f;
			// A Y offset at 45% of the slot height, used for the RP text line.
			off_Y_2 = gui_slot[i].pixelInset.y + gui_slot[i].pixelInset.height * 0.45f;
			
			// Instantiate the GUItext
			GUIText playerName_Text = Object.Instantiate(Resources.Load(path ,typeof(GUIText))) as GUIText;
			// Z of 1 places the text behind the clear button at 1.5.
			playerName_Text.gameObject.transform.position = new Vector3(0f,0f,1f);
			playerName_Text.fontSize = fontSize;
			playerName_Text.pixelOffset = new Vector2(off_X_1, off_Y_1);
			gui_playerName[i] = playerName_Text;
			playerName_Text.gameObject.name = "playerName_" + i.ToString();
			
			GUIText playerRP_Text = Object.Instantiate(Resources.Load(path ,typeof(GUIText))) as GUIText;
			playerRP_Text.gameObject.transform.position = new Vector3(0f,0f,1f);
			playerRP_Text.fontSize = fontSize;
			playerRP_Text.pixelOffset = new Vector2(off_X_1, off_Y_2);
			gui_playerRPs[i] = playerRP_Text;
			playerRP_Text.gameObject.name = "gRP" + i.ToString();
			
			GUIText playerStage_Text = Object.Instantiate(Resources.Load(path ,typeof(GUIText))) as GUIText;
			playerStage_Text.gameObject.transform.position = new Vector3(0f,0f,1f);
			playerStage_Text.fontSize = fontSize;
			playerStage_Text.pixelOffset = new Vector2(off_X_2, off_Y_1);
			gui_playerStage[i] = playerStage_Text;
			playerStage_Text.gameObject.name = "playerLvl" + i.ToString();
			
		}
		
	}
	void instanceClearSaveButton(int index)
	{
		string path = "GUIAssets/btn_clearSaveSlot";
		// The clear button is a square half the slot height, vertically centred, 25 pixels to the
		// right of the slot.
		float new_width = gui_slot[index].pixelInset.height * 0.5f;
		float new_height = new_width;
		
		
		float off_Y = gui_slot[index].pixelInset.y + gui_slot[index].pixelInset.height * 0.5f - new_width * 0.5f;

		float off_X = gui_slot[index].pixelInset.x + gui_slot[index].pixelInset.width + 25;
		
		GUITexture clearButton = Object.Instantiate(Resources.Load(path , typeof(GUITexture))) as GUITexture;
		clearButton.gameObject.transform.position = new Vector3(0,0,1.5f);
		clearButton.pixelInset = new Rect(off_X,off_Y, new_width, new_height);
		clearButton.gameObject.name = "gui_clrBtn_" + index;
		gui_btnClear[index] = clearButton;
		
	}
	
}
