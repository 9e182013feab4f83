/*
 * Launches AI mechs from mech bays to open friendly build positions. MechLaunchSeqence sets a
 * count by difficulty, getAvailableMbays picks ready bays and may lower that count, and
 * getDeployablePosition draws that many distinct positions at random. The launch goes ahead only
 * if both steps left canLaunch true, energy for launchCost times launchCount is deducted, and the
 * offensive monitor allows it. MechLaunching then pairs bay i with position i.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIMechLaunch {
	
	private int launchCount, launchCost;
	private List<Vector3> DeployablePositions;
	private List<_bld_Mechbay> LaunchingMbays = new List<_bld_Mechbay>();
	
	private dataManager manager;
	private OffensiveMonitor aMechOffensiveMonitor;

	private bool canLaunch = true;
	
	public AIMechLaunch(){ }
			   
	//we need to check how many mech available we have first
	public void MechLaunchSeqence(dataManager amanager, _ai_behavior abehavior){
		DeployablePositions = new List<Vector3>();
		manager = amanager;
		
		launchCost = 200;
		
		switch(amanager.getMissionDifficulity()){
			case MissionDifficulty.Easy:
				launchCount = 2;
			break;
			
			case MissionDifficulty.Medium:
				launchCount = 3;
			break;
			
			case MissionDifficulty.Hard:
				launchCount = 4;
			break;
		}
		
		aMechOffensiveMonitor = abehavior.getOffensiveMonitor();
		
		getAvailableMbays();
		// Must run after getAvailableMbays, because that call may lower launchCount and this one
		// draws exactly launchCount positions. For example, Hard asks for 4, but two ready bays
		// cut it to 2, so two positions are drawn.
		getDeployablePosition();
		
		if(!canLaunch){
			return ;
		}
		
		// Cost scales with the trimmed count, so two mechs at 200 each ask for 400 energy.
		bool canlaunch = abehavior.DeductCurrentEnergy(launchCost * launchCount);
		
		if(!canlaunch){
			return ;
		}
		
		bool canIlaunch = aMechOffensiveMonitor.CanILaunch();
		if(!canIlaunch){
			return ;
		}
		
		MechLaunching();
		abehavior.incomingMech();
	}
	
	private void getDeployablePosition(){
		MechDeployablePos depployablepos = new MechDeployablePos();
		List<Vector3> possiblePos = depployablepos.getDeployablePos(manager);
		
		if(possiblePos.Count < launchCount){
			canLaunch = false;
			return ;
		}

		int tempcount = 0;
		List<int> temptrack = new List<int>();
		// Random indices are redrawn until launchCount distinct ones are found. The count check
		// above guarantees enough exist, so the loop ends.
		while(tempcount != launchCount){
			int mechpos = UnityEngine.Random.Range(0, possiblePos.Count);
			
			if(!temptrack.Contains(mechpos)){
				temptrack.Add(mechpos);
				DeployablePositions.Add(possiblePos[mechpos]);
				tempcount ++;
			}			
		}
		
	}
	
	
	#region Under Construction

	//this is for random selection
	private int getRandomIndex(int enddigit){
		return UnityEngine.Random.Range(0, enddigit);
	}
	
	
	private void getAvailableMbays(){
		AllAIBuildings allAIBuildings = new AllAIBuildings();
		List<GameObject> allAIMechbays = allAIBuildings.getAllMechbay();
		
		List<_bld_Mechbay> AvailableMbays = new List<_bld_Mechbay>();
		
		//look through all the mechbay of AI, and determined if that mech Bay is usable
		//aka it actually has AI mech within itself, if it does not, we cannot launch from it
		foreach(GameObject amechbay in allAIMechbays){
			_bld_Mechbay theMechbay =  amechbay.GetComponent<_bld_Mechbay>();
			if( theMechbay.CanThisBuildLaunch && theMechbay.IsMechInBase){
					AvailableMbays.Add(theMechbay);
			}
		}
		
		if(AvailableMbays.Count == 0){
			canLaunch = false;
			return ;
		}
		
		if(AvailableMbays.Count < launchCount){
			launchCount = AvailableMbays.Count;
		}
		
		//actual selction
		
		for(int i = 0 ; i < launchCount; ++i){
			LaunchingMbays.Add(AvailableMbays[i]);
		}
		
	}
	
	#endregion

	private void MechLaunching(){
		aMechOffensiveMonitor.setLaunchingCount(launchCount);
		for(int i = 0; i < launchCount; ++i){
			LaunchingMbays[i].setLaunchDesPos(DeployablePositions[i]);
			LaunchingMbays[i].LaunchMech();
		}
	}
	
}
