/*
 * Collects screen rectangles and reports whether a point's x and y fall inside any of them. With
 * no rectangles added, isInArea returns false.
 */
using UnityEngine;
using System.Collections.Generic;


public class guiareatest {

	List<Rect> GUIArea = new List<Rect>();

	public guiareatest(){
	
	}
	
	public void addRect(Rect aRect)
	{
		GUIArea.Add(aRect);
	}
	
	public bool isInArea(Vector3 apos)
	{
		bool inArea = false;
	
		foreach(Rect rec in GUIArea)
		{
			if(rec.Contains(apos))
			{
				inArea = true;
			}
			
		}
		
		return inArea;
	}


}
