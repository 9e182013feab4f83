/*
 * Each step stores its pick in a field that the next step reads, so initBuildingProcess must call
 * them in this order: category, building, position, payment, placement. The attempt stops without
 * spending when no position is free. It stops without placing when the material deduction fails.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One-shot helper that picks a building type and model, finds a spot, pays for it and places it.
/// </summary>
public class createBuilding {

	//temp var
	Battle_BuildingTypeList selectedBattleBuildingType;//this will marked the type;
	BuildingInfo selectedBuilding;
	Vector3 buildPosition;

	/// <summary>
	/// Cumulative upper bounds, in order Offensive, Defensive, Generator, Storage; the last bound
	/// is 100 to match the highest roll.
	/// </summary>
	int[] BuildingProbability = new int[4];
	bool hasPlaceToBuild = true;

	public createBuilding()
	{
		
	}
	public void initBuildingProcess (dataManager adatamanager,_ai_behavior abehavior)
	{
		MissionDifficulty dm = adatamanager.getMissionDifficulity();
		bool hasResource;
		// Medium example: rolls 1–40 give Offensive, 41–70 Defensive, 71–80 Generator and 81–100
		// Storage.
		switch(dm)
		{
		case MissionDifficulty.Easy:
			//probability settings for building settings
			BuildingProbability[0]=20;
			BuildingProbability[1]=50;
			BuildingProbability[2]=90;
			BuildingProbability[3]=100;
			break;
		case MissionDifficulty.Medium:
			//probability settings for building settings
			BuildingProbability[0]=40;
			BuildingProbability[1]=70;
			BuildingProbability[2]=80;
			BuildingProbability[3]=100;
			break;
		case MissionDifficulty.Hard:
			//probability settings for building settings
			BuildingProbability[0]=50;
			BuildingProbability[1]=60;
			BuildingProbability[2]=80;
			BuildingProbability[3]=100;
			break;
		}

		getBuildType();
		getSelectedBuilding();
		getBuildableArea();//based on selected building
		// Stopping here means no material is charged when there is nowhere to build.
		if(!hasPlaceToBuild)return;

		hasResource = abehavior.DeductCurrentMaterial(selectedBuilding.BuildingCost);

		// DeductCurrentMaterial returns false when the charge cannot be made, and then nothing is
		// placed.
		if(!hasResource)return;
		BuildingOperation();

	}

	private void getBuildType() {

		
		int build_rand = Random.Range (0, 101);
		if(build_rand >0 && build_rand <= BuildingProbability[0])
		{
			selectedBattleBuildingType = Battle_BuildingTypeList.Offensive;
		}
		if(build_rand >BuildingProbability[0] && build_rand <= BuildingProbability[1])
		{
			selectedBattleBuildingType = Battle_BuildingTypeList.Defensive;
		}
		
		if(build_rand >BuildingProbability[1] && build_rand <= BuildingProbability[2])
		{
			selectedBattleBuildingType = Battle_BuildingTypeList.Generator;
		}
		
		if(build_rand >BuildingProbability[2] && build_rand <= BuildingProbability[3])
		{
			selectedBattleBuildingType = Battle_BuildingTypeList.Storage;
		}
		}	
	
	private void getSelectedBuilding(){

		List<BuildingInfo> candidateBuildings = new List<BuildingInfo>();

		getBuildings aFactory = new getBuildings();
		switch(selectedBattleBuildingType)
		{
		case Battle_BuildingTypeList.Offensive:
			candidateBuildings = aFactory.getOffensiveList();
			break;
		case Battle_BuildingTypeList.Defensive:
			candidateBuildings = aFactory.getDefensiveList();
			break;
		case Battle_BuildingTypeList.Generator:
			candidateBuildings = aFactory.getGenerator();
			break;
		case Battle_BuildingTypeList.Storage:
			candidateBuildings = aFactory.getStorage();
			break;
		}


		// The integer Random.Range excludes its upper bound, so any index of the candidate list
		// can be drawn.
		int result = Random.Range(0,candidateBuildings.Count);
		selectedBuilding = candidateBuildings[result];

	}

	private void getBuildableArea() {

		BuildableArea bArea = new BuildableArea();
		List<Vector3> aList = bArea.getBuildablePos();

		// An empty position list ends the attempt through hasPlaceToBuild.
		if(aList.Count ==0){
			hasPlaceToBuild = false;
			return;
		}

		int rand = Random.Range (0,aList.Count);
		buildPosition = aList[rand];
	}

	private void BuildingOperation(){

		BuildingPlacement abuildingPlacement = new BuildingPlacement();
		abuildingPlacement.placeBuilding(selectedBuilding, buildPosition, Side.AI, true, true);
		}
	}
