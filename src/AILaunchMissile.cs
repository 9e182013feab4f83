using UnityEngine;
using System.Collections.Generic;

public class AILaunchMissile{

	private List<_bld_offensive> Silos = new List<_bld_offensive>();
	private List<Transform> Targets;
	private List<Vector3> TargetPositions = new List<Vector3>();
	
	private MissionDifficulty adifficulity;
	private int launchCount;	
	private dataManager manager;
	private int missileAtkCost = 100;
	private bool siloAvailable = true;

	public AILaunchMissile(){ }

	/// <summary>
	/// Needs every silo for the launch count idle, then pays missileAtkCost once for the whole
	/// volley.
	/// </summary>
	public void LaunchSeuqence(dataManager amanager, _ai_behavior anAI){
		Targets = new List<Transform>();
		manager = amanager;

		adifficulity = amanager.getMissionDifficulity();

		switch(adifficulity){
		case MissionDifficulty.Easy:
			launchCount = 1;
			break;
		case MissionDifficulty.Medium:
			launchCount = 3;
			break;
		case MissionDifficulty.Hard:
			launchCount = 4;
			break;
		}
		
		SelectMissileSilo();

		
		if(!siloAvailable)
			return ;

		// May lower launchCount to the number of targets found, including to zero.
		getTarget();
		if(launchCount == 0)
			return ;
		
		if(anAI.DeductCurrentEnergy(missileAtkCost)){
			// Silos and targets are paired by index, so both lists must hold launchCount entries.
			LaunchOperation();
			anAI.incomingMissile();
		}
	}	

	private void LaunchOperation(){
		for(int i = 0; i < launchCount; ++i){
			_bld_offensive silo = Silos[i].GetComponent<_bld_offensive>();

			silo.setTargetPos(Targets[i].position);
			silo.LaunchWeapon();

			
			if(i == launchCount - 1)
				break;
		}
	}

	private void getTarget(){
		MissileAtkTarget attackTarget = new MissileAtkTarget();
		List<Transform> Temptargets = attackTarget.getAttackTarget(manager);
		
		//if there is not enough to satisfy the launch count
		//we will at least launch as much as we can
		if(Temptargets.Count < launchCount){
			launchCount = Temptargets.Count;
		}
		
		for(int i = 0; i < launchCount; ++i){
			Targets.Add(Temptargets[i]);
		}
	}
	
	private void SelectMissileSilo(){
		AllAIBuildings silos = new AllAIBuildings();
		//AIBuildingManager: get list of silos
		List<GameObject> AISilos = silos.getAllSilo();
		//evaluate list of silos, to see if they are on cooldwon
		
		foreach(GameObject aSilo in AISilos){
			if(!aSilo.GetComponent<_bld_offensive>().IsBldOnCoolDown()){
				Silos.Add(aSilo.GetComponent<_bld_offensive>());
			}
		}
		
		//if not enough are available, we cannot launch
		if(Silos.Count < launchCount || Silos.Count == 0){
			siloAvailable = false;
			return ;
		}

	}
}
