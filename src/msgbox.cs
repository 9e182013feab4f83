/*
 * Shows a modal message box built from prefabs: callMsgBox instantiates a backdrop, a centred
 * message and one or two text buttons, and msgBoxOperation, polled each frame, checks the first
 * touch and then the left mouse button against those buttons. A hit on either button records the
 * choice, marks the box as answered and destroys all its objects. Callers poll
 * hasButtonBeenPressed and then read getDecision, which is true for the first button and false for
 * the second. ClearMsgBox removes a box without an answer.
 */
using UnityEngine;

// this script is designed to controll the message box, 1 button and 2 button option box such as
// [OK]
// [OK] or [NO]
// the size of the boxwidth and boxheight have default value set to "0"(do not have to pass the values if you dont need it)
// if there is a value passed, system will scale the messagebox to width and height you required
public class msgbox {
	string msgBoxPath = "GUIAssets/gui_msgbox";
	string msgtxtPath = "GUIAssets/InputName_text";
	
	int fontSize = 65;
	
	bool buttonHasPressed;
	bool decision;
	bool hasInited;
	Transform msgBox;
	Transform msg;
	Transform confirm;
	Transform Decline;
	Touch atouch;
	
	public msgbox()
	{
		
	}
	
	/// <summary>
	/// The size is custom if either dimension is nonzero, but a zero one still falls back to 75% of
	/// the screen, so width 600 with height 0 on a 720-high screen gives a 600x540 box.
	/// </summary>
	public void callMsgBox(string messageText, string btnOneTxt, string btnTwoTxt = "", int boxwidth = 0, int boxheight = 0)
	{
		// instance a msgbox
		
		
		if(boxwidth != 0 || boxheight != 0)
		{
			instanceMsgbox(messageText, boxwidth, boxheight);
		}
		else
		{
			instanceMsgbox(messageText);
		}
		
		//instance button based on parameter
		
		if(btnTwoTxt != string.Empty)
		{
			instancebutton(btnOneTxt,btnTwoTxt);
		}
		else
		{
			instancebutton(btnOneTxt);
		}
		
		hasInited = true;
		buttonHasPressed = false;
	}
	
	public void msgBoxOperation()
	{
		// Any touch phase counts, so touching down on a button answers at once.
		if(!buttonHasPressed && Input.touchCount > 0)
		{
			atouch = Input.touches[0];

			if(confirm.guiText.HitTest(atouch.position))
			{
				decision = true;
			}
			
			if(Decline != null && Decline.guiText.HitTest(atouch.position))
			{
				decision = false;
			}
			
			if(confirm.guiText.HitTest(atouch.position) || (Decline != null && Decline.guiText.HitTest(atouch.position)))
			{
				buttonHasPressed = true;
				killMsgBox();
			}
		}
		
		// Skipped once the touch path has answered, since the button objects have then been
		// destroyed.
		if(!buttonHasPressed)
		{
				// The mouse path answers only on the frame the left button is released over a
				// button.
				if(confirm.guiText.HitTest(Input.mousePosition) && Input.GetMouseButtonUp(0))
				{
					decision = true;
				}
				
				if(Decline != null && Decline.guiText.HitTest(Input.mousePosition) && Input.GetMouseButtonUp(0))
				{
					decision = false;
				}
				
				if((confirm.guiText.HitTest(Input.mousePosition) && Input.GetMouseButtonUp(0)) || (Decline != null && Decline.guiText.HitTest(Input.mousePosition) && Input.GetMouseButtonUp(0)))
				{
					buttonHasPressed = true;
					killMsgBox();
				}
		}
		
	}
	
	public bool hasButtonBeenPressed()
	{
		return buttonHasPressed;
	}
	
	public bool getDecision()
	{
		return decision;
	}
	
	public void ClearMsgBox()
	{
		killMsgBox();
	}
	void instancebutton(string button1Txt) // init when only one button is needed
	{
		float center_X;
		float text_Y;
		
		center_X = msgBox.guiTexture.pixelInset.x + msgBox.guiTexture.pixelInset.width * 0.5f;
		// Centres the label 25 pixels above the box's bottom edge; its font is floor(65 * 0.85) =
		// 55.
		text_Y = msgBox.guiTexture.pixelInset.y + 25;
		
		confirm = Object.Instantiate(Resources.Load(msgtxtPath ,typeof(Transform))) as Transform;
		// A z of 2.9 keeps the buttons above the message (2.8) and the backdrop (2.5), since GUI
		// elements with higher z draw in front.
		confirm.position = new Vector3(0,0,2.9f);
		confirm.guiText.anchor = TextAnchor.MiddleCenter;
		confirm.guiText.fontSize = Mathf.FloorToInt(fontSize * 0.85f);
		confirm.guiText.text = button1Txt;
		confirm.guiText.pixelOffset = new Vector2(center_X,text_Y);
		
	}
	
	void instancebutton(string button1Txt, string button2Txt) //init when there are 2 buttons
	{
		float off_x_1, off_x_2 ,off_Y;
		//button1,2 x axis setup
		off_x_1 = msgBox.guiTexture.pixelInset.x + msgBox.guiTexture.pixelInset.width * 0.15f;
		off_x_2 = msgBox.guiTexture.pixelInset.x + msgBox.guiTexture.pixelInset.width * 0.65f;
		off_Y = msgBox.guiTexture.pixelInset.y + msgBox.guiTexture.pixelInset.height * 0.25f;
		
		confirm = Object.Instantiate(Resources.Load(msgtxtPath ,typeof(Transform))) as Transform;
		confirm.position = new Vector3(0,0,2.9f);
		confirm.guiText.fontSize = Mathf.FloorToInt(fontSize * 0.85f);
		confirm.guiText.text = button1Txt;
		confirm.guiText.pixelOffset = new Vector2(off_x_1,off_Y);
		confirm.gameObject.name = "btn_confirm";
		
		Decline = Object.Instantiate(Resources.Load(msgtxtPath ,typeof(Transform))) as Transform;
		Decline.position = new Vector3(0,0,2.9f);
		Decline.guiText.fontSize = Mathf.FloorToInt(fontSize * 0.85f);
		Decline.guiText.text = button2Txt;
		Decline.guiText.pixelOffset = new Vector2(off_x_2,off_Y);
		Decline.gameObject.name = "btn_decline";
	}
	
	void killMsgBox()
	{
		Object.Destroy(msgBox.gameObject);
		Object.Destroy(msg.gameObject);
		Object.Destroy(confirm.gameObject);
		if(Decline != null)
		{
			Object.Destroy(Decline.gameObject);
		}
		hasInited = false;
		
	}
	
	void instanceMsgbox(string msgtext , int defaultwidth = 0 , int defaultheight = 0)
	{
		
		int msgBoxWidth = 0;
		int msgBoxHeight = 0;
		if(defaultwidth != 0)
		{
			msgBoxWidth = defaultwidth;
		}
		else
		{
			// Without a given value, each dimension is 75% of the screen; e.g. 1280x720 gives a
			// 960x540 box centred at (160, 90).
			msgBoxWidth = Mathf.FloorToInt(Screen.width * 0.75f);
		}
		if(defaultheight != 0)
		{
			msgBoxHeight = defaultheight;
		}
		else
		{
			msgBoxHeight = Mathf.FloorToInt(Screen.height * 0.75f);
		}
		
		// Scale Message BOX
		msgBox = Object.Instantiate(Resources.Load(msgBoxPath ,typeof(Transform))) as Transform;
		msgBox.guiTexture.pixelInset = new Rect(Screen.width * 0.5f - msgBoxWidth * 0.5f, Screen.height * 0.5f - msgBoxHeight * 0.5f, msgBoxWidth, msgBoxHeight);
		msgBox.position = new Vector3(msgBox.position.x, msgBox.position.y , 2.5f);
		msgBox.gameObject.name = "messagebox";
		
		// initialize a text on it
		msg = Object.Instantiate(Resources.Load(msgtxtPath ,typeof(Transform))) as Transform;
		msg.guiText.anchor = TextAnchor.MiddleCenter;
		// Anchored middle-centre at the box's centre, so the message stays centred whatever its
		// length.
		msg.guiText.pixelOffset = new Vector2(msgBox.guiTexture.pixelInset.x + msgBoxWidth * 0.5f , msgBox.guiTexture.pixelInset.y + msgBoxHeight * 0.5f);
		msg.position = new Vector3(0,0,2.8f);
		msg.guiText.fontSize = fontSize;
		msg.guiText.text = msgtext;
		msg.gameObject.name = "boxmessage";
		
	}
}
