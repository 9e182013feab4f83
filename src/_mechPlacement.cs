/*
 * Spawns a mech-building prefab at a mech bay's position and instantiates the side's low-res mech
 * model at the bay's spawn point, facing both by side. It then attaches a MecYardBehavior
 * initialised with the mech info, side, mech transform and bay component.
 */
using UnityEngine;

public class _mechPlacement{

	public _mechPlacement(){
	
	}
	
	public void initPlacement(MechInfo amechinfo,Transform mechbaymodel,Side aside)
	{
		// The bay must carry a _bld_Mechbay component. Its spawn point places the mech, while the
		// bay's own position places the building.
		Transform spawnpoint = (mechbaymodel.gameObject.GetComponent<_bld_Mechbay>()).getSpawnPoint();
		Vector3 eulerangle = new Vector3(0.0f,0.0f,0.0f);
		
		switch(aside){
			case Side.Player:
		 		eulerangle = new Vector3(0.0f,180.0f,0.0f);
			break;
			
			case Side.AI:
		  		eulerangle = new Vector3(0.0f,0.0f,0.0f);
			break;
	
		}
		
		
		
		string mechyardPath = "ArtAsset/Building/pfb_mechbuilding";
		GameObject mechyard = GameObject.Instantiate(Resources.Load(mechyardPath,typeof(GameObject)))as GameObject;
		
		
		mechyard.transform.position = mechbaymodel.position;
		mechyard.transform.eulerAngles = eulerangle;
		
		
		GameObject mymech = null;

		
		// Player gets MechModelLowRes and AI gets MechModelLowRes_Red. Any other side leaves
		// mymech null.
		switch(aside){
			case Side.Player:
				mymech = GameObject.Instantiate(amechinfo.MechModelLowRes)as GameObject;
			break;
			
			case Side.AI:
				mymech = GameObject.Instantiate(amechinfo.MechModelLowRes_Red)as GameObject;
			break;
		}
		
		mymech.transform.position = spawnpoint.position;
		mymech.transform.eulerAngles = eulerangle;
		
		
		mechyard.AddComponent<MecYardBehavior>();
		mechyard.GetComponent<MecYardBehavior>().init(amechinfo,aside,mymech.transform,mechbaymodel.GetComponent<_bld_Mechbay>());
	}
	
}
