/*
 * Shows the end-of-mission result board: disables every GUI element on screen, instantiates the
 * board prefab, finds its leave button and text children by name, and sizes them all from the
 * screen dimensions. Callers then choose showWining or showFail, which hide the opposite headline
 * and set the reward text, and poll MissionBoardOperation with pointer positions. All of these
 * need CallMissionReultBoard to have run first.
 */
using UnityEngine;

public class CallMissionResultUI {
	GUITexture btn_leaveMission;
	GUIText txt_Complete;
	GUIText txt_Fail;
	GUIText txt_missionReward;
	GUITexture missionGrp;
	public CallMissionResultUI()
	{
	
	}
	public void CallMissionReultBoard()
	{
		// Runs before instantiation, so the new board's own elements are not disabled.
		hideAllGUI();
		GameObject tempInstance = Object.Instantiate(Resources.Load("GUIAssets/battle/missionresultboard")) as GameObject;
		missionGrp = tempInstance.guiTexture;
		
		// Get children of the back
		GUIElement[] childguiElement = missionGrp.GetComponentsInChildren<GUIElement>();
		foreach (GUIElement element in childguiElement)
		{
			if(element.name == "btn_leavemission")
			{
				btn_leaveMission = element as GUITexture;
			}
			if(element.name == "txt_Complete")
			{
				txt_Complete = element as GUIText;
			}
			if(element.name == "txt_fail")
			{
				txt_Fail = element as GUIText ;
			}
			if(element.name == "txt_reward")
			{
				txt_missionReward = element as GUIText ;
			}
		}
		placeUI();
	}
	
	/// <summary>
	/// Any position inside the button counts; press phase is left to the caller.
	/// </summary>
	public bool MissionBoardOperation(Vector3 positon)
	{
		bool hasPressButton = false;
		if(btn_leaveMission.HitTest(positon))
		{
			hasPressButton = true;
		}
		return hasPressButton;
	}
	
	public void showWining(int reward)
	{
		// Both headlines share one position, so only one may stay enabled.
		txt_Fail.enabled = false;
		txt_missionReward.text = reward.ToString() + " RP" ;
	}
	
	public void showFail()
	{
		txt_Complete.enabled = false;
		txt_missionReward.text = "0 RP";
	}
	
	void hideAllGUI()
	{
		//store all the elements for hiding and showing when called
		GUIElement[] guiElementArray = Object.FindObjectsOfType(typeof(GUIElement)) as GUIElement[];
		foreach (GUIElement element in guiElementArray)
		{
			element.enabled = false;
		}
	}
	
	void placeUI()
	{
		// BACKGROUND
		// set up original ratio
		float missionGrpRatio = missionGrp.pixelInset.height / missionGrp.pixelInset.width;
		float newWidth = Screen.width * 0.5f;
		float newHeight = newWidth * missionGrpRatio;
		float new_PosX = Screen.width * 0.5f - newWidth * 0.5f;
		float new_PosY = Screen.height * 0.5f - newHeight * 0.5f;
		missionGrp.pixelInset = new Rect(new_PosX, new_PosY, newWidth, newHeight);
		
		// COMPLETE TEXT
		int fontSize = Mathf.FloorToInt(Screen.width * 0.04f);
		
		// With those numbers, the headlines sit at (638.4, 420) and the reward at y 296.
		float textOff_X = (newWidth + new_PosX) * 0.665f;
		float textOff_Y = newHeight + new_PosY * 0.5f;
		txt_Complete.pixelOffset = new Vector2(textOff_X, textOff_Y);
		txt_Complete.fontSize = fontSize;
		
		// FAIL TEXT
		txt_Fail.pixelOffset = new Vector2(textOff_X, textOff_Y);
		txt_Fail.fontSize = fontSize;
		
		// REWARD
		textOff_Y = new_PosY + newHeight * 0.3f;
		fontSize = Mathf.FloorToInt(Screen.width * 0.035f);
		txt_missionReward.fontSize = fontSize;
		txt_missionReward.pixelOffset = new Vector2(textOff_X, textOff_Y);
		
		// LEAVE BUTTON
		float btnRatio = btn_leaveMission.pixelInset.height / btn_leaveMission.pixelInset.width;
		// Same example: a 192-wide button at (547.2, 234), keeping the prefab's aspect ratio.
		float btn_newWidth = Screen.width * 0.15f;
		float btn_newHeight = btn_newWidth * btnRatio;
		float btn_new_PosX = (new_PosX + newWidth) *0.57f;
		float btn_new_PosY = (new_PosY + newHeight) * 0.45f;
		
		btn_leaveMission.pixelInset = new Rect(btn_new_PosX, btn_new_PosY, btn_newWidth, btn_newHeight);
	}
	
}
