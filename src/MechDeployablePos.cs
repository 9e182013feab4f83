using UnityEngine;
using System.Collections.Generic;

//This class is designed to return the avaliable postions at the specified AI base
public class MechDeployablePos {

	/// <summary>
	/// Filled on each call without clearing, so each instance should be used once.
	/// </summary>
	private List<Vector3> DeployablePos = new List<Vector3>();
	private dataManager manager;
	
	public MechDeployablePos () { }
	

	public List<Vector3> getDeployablePos(dataManager adatamanager){

		manager = adatamanager;
		getAvailablePosition();
		return DeployablePos;
	}

	/// <summary>
	/// Free spots are the friendly build positions with no friendly building on them exactly.
	/// </summary>
	private void getAvailablePosition(){
		List<Vector3> allbuildablepos = manager.getFriendlyBuildablePos();
		
		GameObject[] allExstBuildings = GameObject.FindGameObjectsWithTag("FriendlyBuilding");
		List<Vector3> allbldpos = new List<Vector3>();
		
		//get the list of all the building in the scene
		foreach(GameObject abuilding in allExstBuildings ){
			allbldpos.Add (abuilding.transform.position);
		}

		foreach(Vector3 bv in allbuildablepos){
			if(!allbldpos.Contains(bv)){
				DeployablePos.Add(bv);
			}
		}
	}
}
