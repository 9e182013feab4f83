using UnityEngine;
using System.Collections.Generic;

public class battleGUICollections {

	List<GUIElement> CurrentlyActiveGUI = new List<GUIElement>();

	public battleGUICollections(){
	
	}
	
	public void HideAllGUI()
	{
		// The list is rebuilt each call, so hiding twice in a row records nothing the second time
		// and a later show restores nothing.
		CurrentlyActiveGUI = new List<GUIElement>();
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
	}
}
