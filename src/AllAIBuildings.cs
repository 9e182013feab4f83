using UnityEngine;
using System.Collections.Generic;

//this class is responsible for returning all the AI buildings
//that is in the scene, in the form of GameObject
//


public class AllAIBuildings
{
	public AllAIBuildings(){ }	

	/// <summary>
	/// Scans the scene by tag on each call.
	/// </summary>
	private GameObject[] allAIBuildings(){
		return GameObject.FindGameObjectsWithTag("AIBuilding");
	}
	
	public List<GameObject> getAllMechbay(){
		GameObject[] allAIbuilding = allAIBuildings();
		
		List<GameObject> TheAIMechbays = new List<GameObject>();

		foreach(GameObject aAIbuilding in allAIbuilding ){
			// A building may be returned by both lookups if it has both components.
			if(aAIbuilding.GetComponent<_bld_Mechbay>()){
				TheAIMechbays.Add(aAIbuilding);
			}
		}
		
		return TheAIMechbays;
	}
	
	public List<GameObject> getAllSilo(){
		GameObject[] allAIbuilding = allAIBuildings();

		List<GameObject> TheAISilos = new List<GameObject>();
		
		foreach(GameObject aAIbuilding in allAIbuilding  ){
			if(aAIbuilding.GetComponent<_bld_offensive>()){
				TheAISilos.Add(aAIbuilding);
			}
		}
		
		return TheAISilos;
	}

}
