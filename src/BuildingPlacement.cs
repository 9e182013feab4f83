/*
 * Spawns a construction-yard prefab for one side, then faces, tags and layers it by side. It
 * attaches a ConYardBehavior and hands it the building data and flags, so the building itself is
 * produced by that behavior and not here.
 */
using UnityEngine;

public class BuildingPlacement {

	public BuildingPlacement(){
	}
	
	public void placeBuilding(BuildingInfo abldInfo,Vector3 pos,Side aside,bool useBuildingTime = true,bool playConSound = true)
	{
		int mylayer =0;
		string mytag = string.Empty;
		Vector3 eulerangle = new Vector3(0.0f,0.0f,0.0f);
		
		// Any side other than Player or AI keeps the defaults set above: zero rotation, the
		// initial tag and layer 0.
		switch(aside){
			case Side.Player:
		 		eulerangle = new Vector3(0.0f,180.0f,0.0f);
		 		mytag = "FriendlyBuilding";
				mylayer = 11;
			break;
			
			case Side.AI:
		  		eulerangle = new Vector3(0.0f,0.0f,0.0f);
				mylayer = 12;
		  		mytag = "AIBuilding";
			break;
		
		}
		
		string model_path = "ArtAsset/Building/pfb_constructionyard";
		GameObject buildingModel = GameObject.Instantiate(Resources.Load(model_path,typeof(GameObject)))as GameObject;
		
		buildingModel.tag = mytag;
		buildingModel.layer = mylayer;
		buildingModel.transform.position = pos;
		buildingModel.transform.eulerAngles = eulerangle;
		
		
		
		// initBehavior has to follow AddComponent, because GetComponent finds the behavior only
		// after it has been added.
		buildingModel.AddComponent("ConYardBehavior");
		buildingModel.GetComponent<ConYardBehavior>().initBehavior(abldInfo,aside,useBuildingTime,playConSound);
	
	}
}
