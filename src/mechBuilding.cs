/*
 * Runs one AI attempt to produce a mech. It rolls a mech class from difficulty-based thresholds
 * and picks a random mech of that class from the data manager's list. It then chooses a random
 * mechbay that can build, charges the mech's material cost, and places the mech at that bay. Steps
 * pass their results through fields, so initMechBuilding calls them in order.
 */
using UnityEngine;
using System.Collections.Generic;

public class mechBuilding {
	MechTypeList aMechType;
	MechInfo MechToBeBuilt;
	GameObject SelectedMbay;
	dataManager adataManager;
	_ai_behavior aibehavior;


	int[] MechProbability = new int[3];
	int MechCost;
	
	bool canBuild = true;

	public mechBuilding()
	{}

	public void initMechBuilding(dataManager amanager,_ai_behavior abehavior){
		MissionDifficulty lvlD = amanager.getMissionDifficulity();
		adataManager = amanager;
		aibehavior = abehavior;
		bool hasResource;

		// Rolls run 0–100, so bounds above 100 are never reached. On Easy every roll from 1 to 100
		// gives Scout; on Medium 1–45 give Scout and 46–100 Assult.
		switch(lvlD)
		{
		case MissionDifficulty.Easy:
			//probaobility for mech building
			MechProbability[0]=100;
			MechProbability[1]=102;
			MechProbability[2]=105;
			break;
		case MissionDifficulty.Medium:
			//probaobility for mech building
			MechProbability[0]=45;
			MechProbability[1]=100;
			MechProbability[2]=105;
			break;
			
		case MissionDifficulty.Hard:
			//probaobility for mech building
			MechProbability[0]=5;
			MechProbability[1]=25;
			MechProbability[2]=100;
			break;
		}

		getTypeofMechToBuild();
		getMechToBuild();
		selectEmptyMechbay ();
		// With no free mechbay the attempt ends before any material is charged.
		if(!canBuild)return;
		hasResource = abehavior.DeductCurrentMaterial(MechCost);

		if(!hasResource)return;
		buildMech();
	}

	private void getTypeofMechToBuild(){

		int PRand = Random.Range (0, 101);
		
		if(PRand >0 && PRand <= MechProbability[0])
		{
			aMechType = MechTypeList.Scout;
		}
		
		if(PRand >MechProbability[0] && PRand <= MechProbability[1])
		{
			aMechType = MechTypeList.Assult;
		}
		
		if(PRand >MechProbability[1] && PRand <= MechProbability[2])
		{
			aMechType = MechTypeList.Siege;
		}

		}

	private void getMechToBuild(){

		List<MechInfo> aList = new List<MechInfo>();

		//sorting
		foreach(MechInfo minfo in adataManager.getMechList())
		{
			if(minfo.MechType == aMechType)
			{
				aList.Add(minfo);
			}
		}

		
		int result = Random.Range(0,aList.Count);
		MechCost = aList[result].MechCost;
		MechToBeBuilt = aList[result];

		}

	private void selectEmptyMechbay(){
		//pull out all buildings
		AllAIBuildings aallBuildings = new AllAIBuildings();
		List<GameObject> allMechbays = aallBuildings.getAllMechbay();
		List<GameObject> onlyEmptyMechbay = new List<GameObject>();

		foreach(GameObject ambay in allMechbays)
		{
			// Only bays whose CanThisBuildMech is true become candidates.
			if(ambay.GetComponent<_bld_Mechbay>().CanThisBuildMech)
			{
				onlyEmptyMechbay.Add(ambay);
			}
		}

		if(onlyEmptyMechbay.Count == 0){
			canBuild = false;
			return;
		}

		//randomly select an mechbay
		int result = Random.Range(0,onlyEmptyMechbay.Count);
		SelectedMbay = onlyEmptyMechbay[result];
		

		}

	private void buildMech(){

		//activate the mech at the location
		_mechPlacement aMechPlace = new _mechPlacement();
		// The mech is placed at the chosen bay's transform.
		aMechPlace.initPlacement(MechToBeBuilt, SelectedMbay.transform,Side.AI);

	}


	}
