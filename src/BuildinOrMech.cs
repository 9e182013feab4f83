/*
 * Chooses between building and making a mech with one roll of 0 to 100 against a difficulty
 * threshold, so harder levels favor mechs.
 */
using UnityEngine;

//This class is evaluate what to do with the 60 seconds
public class BuildinOrMech {

	MissionDifficulty alvldifficulity;
	AIBuildingDecision adecision;
	int[] probability = new int[2];

	public BuildinOrMech(){}

	public AIBuildingDecision BuildingDecision(dataManager amanager){
		alvldifficulity  = amanager.getMissionDifficulity();
		switch(alvldifficulity){
		case MissionDifficulty.Easy:
			probability[0] = 60;
			probability[1] = 105;
			break;
			
		case MissionDifficulty.Medium:
			probability[0] = 50;
			probability[1] = 100;
			break;
			
		case MissionDifficulty.Hard:
			probability[0] = 40;
			probability[1] = 100;
			break;
		}

		getResult();
		return adecision;
	}

	void getResult(){
		int result = UnityEngine.Random.Range(0,101);

		
		// Rolls up to probability[0] build, and anything above it, up to 100, makes a mech. On
		// Medium a roll of 50 builds and 51 makes a mech; Easy's upper bound of 105 acts like 100.
		if(result <= probability[0]){
			adecision = AIBuildingDecision.BuildBuilding;
		}
		
		if(result > probability[0] && result <= probability[1]){		
			adecision = AIBuildingDecision.BuildMech;
		}

		return;
	}
}
