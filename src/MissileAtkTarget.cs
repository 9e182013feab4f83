/*
 * Chooses the friendly buildings a missile strike aims at, returned as Transforms so callers read
 * live positions. getAttackTarget sets a difficulty threshold, rolls 0 to 100 once, and returns
 * either the friendly buildings holding bld_Special or every object tagged FriendlyBuilding.
 * AILaunchMissile then trims that list to its launch count.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissileAtkTarget
	{


	private MissileAtkTarget.atkTarget atarget;
	
	private MissionDifficulty adifficulity;
	private List<Transform> Targets;
	private dataManager manager;
	private int[] probability = new int[2];
	
	enum atkTarget{ commandCenter, randomplace};
	
	public MissileAtkTarget(){ }
		
		public List<Transform> getAttackTarget(dataManager amanager){
			Targets = new List<Transform>();
			probability[1] = 100;
			manager = amanager;
			
			switch(amanager.getMissionDifficulity()){
			case MissionDifficulty.Easy:
				probability[0] = 10;
				break;
			case MissionDifficulty.Medium:
				probability[0] = 25;
				break;
			case MissionDifficulty.Hard:
				probability[0] = 35;
				break;
			}
			
			getAtkPossibility();
			getTargets();
			
			return Targets;
		}
		
		private void getAtkPossibility(){
			int result = UnityEngine.Random.Range(0,101);
			
			// Rolls at or below the threshold pick command centers; Medium gives 0 to 25, which is
			// 26 of 101 rolls. Anything higher targets all buildings.
			if(result <= probability[0]){
				atarget = MissileAtkTarget.atkTarget.commandCenter;
			}
			
			if(result > probability[0]){
				atarget = MissileAtkTarget.atkTarget.randomplace;
			}
		}
		
		private void getTargets(){
			
			
			switch(atarget){
			// This list is empty when no friendly building has bld_Special.
			// AILaunchMissile.getTarget then sets launchCount to 0, and LaunchSeuqence returns
			// without launching.
			case MissileAtkTarget.atkTarget.commandCenter: 	Targets = getCommandCenters();
				break;
			case MissileAtkTarget.atkTarget.randomplace: Targets = getAllBuildings();
				break;
			}
		}
		
		private List<Transform> getCommandCenters(){
			GameObject[] allTheFriendlyBuildings = GameObject.FindGameObjectsWithTag("FriendlyBuilding");
			
			List<Transform> allCommandCenter = new List<Transform>();
			
			foreach(GameObject aFirendlyBuilding in allTheFriendlyBuildings ){
				if(aFirendlyBuilding.GetComponent<bld_Special>()){
					allCommandCenter.Add (aFirendlyBuilding.transform);
				}
			}
			
			return allCommandCenter;
		}
		
		private List<Transform> getAllBuildings(){
			GameObject[] allTheFriendlyBuildings = GameObject.FindGameObjectsWithTag("FriendlyBuilding");
			
			List<Transform> allBuildings = new List<Transform>();
			
			for(int i = 0; i < allTheFriendlyBuildings.Length; ++i){
				allBuildings.Add (allTheFriendlyBuildings[i].transform);
			}
			
			return allBuildings;
		}
	}
