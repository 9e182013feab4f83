/*
 * Returns the AI buildable positions from the scene's dataManager that no object tagged AIBuilding
 * occupies, testing each candidate against every building position with List.Contains. An empty
 * list means every slot is taken.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildableArea
	{
	public BuildableArea(){
	}

	private List<Vector3> getAllBuildPos(){	
		GameObject[] allExstBuildings = GameObject.FindGameObjectsWithTag("AIBuilding");
		List<Vector3> allbldpos = new List<Vector3>();
		
		foreach(GameObject abuilding in allExstBuildings ){
			allbldpos.Add (abuilding.transform.position);
		}
		
		return allbldpos;
}
	
	public List<Vector3> getBuildablePos(){	
		dataManager manager = UnityEngine.Object.FindObjectOfType(typeof(dataManager)) as dataManager;		
		List<Vector3> buildable = manager.getAIBuildablePos();
		
		List<Vector3> allbldpos = getAllBuildPos();
		
		List<Vector3> BuildableBldingPos =  new List<Vector3>();
		
		foreach(Vector3 bv in buildable){
			if(!allbldpos.Contains(bv)){
				BuildableBldingPos.Add(bv);
			}
		}
		
		return BuildableBldingPos;
	}
} 
