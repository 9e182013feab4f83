using UnityEngine;
using System.Collections.Generic;

public class battleGUICollections {

	List<GUIElement> CurrentlyActiveGUI = new List<GUIElement>();

	public battleGUICollections(){
	
	}
	
	public void HideAllGUI()
	{
		// The list adds up until ShowAllGUI empties it, so hiding twice in a row still restores
		// what the first call hid.
		GUIElement[] GUIBtn = Object.FindObjectsOfType(typeof(GUIElement)) as GUIElement[];
		
		foreach(GUIElement btn in GUIBtn)
		{
			// Only elements enabled now are remembered, so elements hidden beforehand stay hidden
			// after ShowAllGUI.
			if(btn.enabled)
			{
				CurrentlyActiveGUI.Add(btn);
			}
			
			btn.enabled = false;
		}
	}
	
	public void ShowAllGUI()
	{
		foreach(GUIElement el in CurrentlyActiveGUI)
		{
			el.enabled = true;
		}
		CurrentlyActiveGUI = new List<GUIElement>();
	}
}
