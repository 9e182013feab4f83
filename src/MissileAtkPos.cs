/*
 * Picks missile target positions. One roll of 0 to 100 against a difficulty threshold decides
 * between the positions of friendly command centers and the whole list of friendly buildable
 * positions. getAttackPos sets the threshold, rolls and returns the chosen list, which is empty
 * when no friendly building has bld_Special.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissileAtkPos {

	private MissileAtkPos.atkTarget atarget;
	
	private MissionDifficulty adifficulity;
	private dataManager manager;
	private int[] probability = new int[2];
	
	enum atkTarget{ commandCenter, randomplace};
	private List<Vector3> targetPositions = new List<Vector3>();
	
	public MissileAtkPos(){ }

	public List<Vector3> getAttackPos(dataManager amanager){
		probability[1] = 100;
		manager = amanager;
		
		switch(amanager.getMissionDifficulity()){
		case MissionDifficulty.Easy:
			probability[0] = 10;
			break;
		case MissionDifficulty.Medium:
			probability[0] = 35;
			break;
		case MissionDifficulty.Hard:
			probability[0] = 55;
			break;
		}
		
		getAtkPossibility();
		GetTargetPosition();

		return targetPositions;
	}

	private void getAtkPossibility(){
		int result = UnityEngine.Random.Range(0,101);
		
		// The threshold is inclusive. On Easy, rolls 0 to 10 (11 of 101 values) target command
		// centers; Hard raises that to 0 to 55.
		if(result <= probability[0]){
			atarget = MissileAtkPos.atkTarget.commandCenter;
		}
		
		if(result > probability[0]){
			atarget = MissileAtkPos.atkTarget.randomplace;
		}
	}
	
	private void GetTargetPosition(){
		List<Vector3> temptargetpos = new List<Vector3>();

		switch(atarget){
			case MissileAtkPos.atkTarget.commandCenter: 
										temptargetpos = getCommandCenterPosition();
										break;
			case MissileAtkPos.atkTarget.randomplace: 
										temptargetpos = getAllPosition();
										break;
		}
		
		targetPositions = temptargetpos;
	}

	private List<Vector3> getCommandCenterPosition(){

		GameObject[] allTheFriendlyBuildings = GameObject.FindGameObjectsWithTag("FriendlyBuilding");
		
		List<Vector3> allCommandCenter = new List<Vector3>();
		
		foreach(GameObject aFirendlyBuilding in allTheFriendlyBuildings ){
			// A friendly building counts as a command center when it has a bld_Special component.
			if(aFirendlyBuilding.GetComponent<bld_Special>()){
				allCommandCenter.Add (aFirendlyBuilding.transform.position);
			}
		}
		
		return allCommandCenter;
	}
	
	private List<Vector3> getAllPosition(){
		
		return manager.getFriendlyBuildablePos();
	}

}
