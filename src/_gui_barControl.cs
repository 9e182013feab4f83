/*
 * Resizes a GUITexture bar horizontally to show a fraction and updates its caption. initBarControl
 * must run before UpdateDisplay.
 */
using UnityEngine;

public class _gui_barControl {
	
	GUITexture bar;
	GUIText displayText;
	float DefaultBarLength;
	string cap;
	
	public _gui_barControl(){
	
	}
	
	public void initBarControl(GUITexture abargui,GUIText guitextdisplay){
			bar=abargui;
			displayText = guitextdisplay;
			DefaultBarLength = bar.pixelInset.width;
	}
	
	public void UpdateDisplay(float percentage,string atext)
	{
		
		// Scales from the width captured at init, not the current width, so repeated calls don't
		// compound. Example: a 200 px bar at 0.25 becomes 50 px.
		float newlength = percentage*DefaultBarLength;
		bar.pixelInset = new Rect(bar.pixelInset.x,bar.pixelInset.y,newlength,bar.pixelInset.height);
		displayText.text = atext;
	
	}
}
