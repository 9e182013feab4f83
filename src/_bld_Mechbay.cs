/*
 * Runs a mech bay building that holds at most one mech and moves it through building, launch,
 * return and loss. init reads health and type from the building info, finds the spawn point and
 * fixes the side. setMechModel then fills the bay, setLaunchDesPos stores a destination, and
 * LaunchMech hands the mech to a transport launcher. MechRetruned and MechDestroyed reset the
 * flags when the mech comes back or dies. ApplyDamage counts health down and, at zero, kills any
 * assigned mech and then the building.
 */
using UnityEngine;

public class _bld_Mechbay : _bldBehavior {

	Transform mech;
	Transform mechspawnPoint;
	bool canBuild;
	bool canLaunch;
	bool mechInBase;
	bool isUnderConstruction;
	int buildingHealth;
	_battleCtrl_mk2 BattleControl;
	BuildingtypeList thisbldtype;
	BuildingPhase bldPhase;
	Vector3 launchdestpos;
	Side mySide;
	string EnemyWeaponTag;
	_transportbehavior atransportbehavior;
	dataManager adatamanager;
	bool destroyed;
	
	#region start up mechbay init....setups
	
	public override void init (BuildingInfo abldinfo,Side aside, dataManager amanager) {
		BattleControl = GameObject.FindGameObjectWithTag("ScnControl").GetComponent<_battleCtrl_mk2>();
		
		adatamanager = amanager;
		
		buildingHealth = abldinfo.BuildingHealth;
		
		canBuild = true;
	
		canLaunch = false;
		
		mechInBase = false;
		
		thisbldtype = abldinfo.BuildingType;
		
		bldPhase = BuildingPhase.Idling;
		
		mySide = aside;
		
		Transform[] allChildren = GetComponentsInChildren<Transform>();
		
		foreach(Transform PotentialspawnPoints in allChildren){
			// Every child whose name contains "spawnpoint" is checked, so when several match, the
			// last one in hierarchy order becomes the spawn point.
			if(PotentialspawnPoints.name.Contains("spawnpoint")){
				mechspawnPoint = PotentialspawnPoints;
			}
		}
		// Only Player and AI get a tag; EnemyWeaponTag stays null for any other side value.
		switch(mySide){
		case Side.Player:
			EnemyWeaponTag = "AIWeapon";
			break;
		case Side.AI:
			EnemyWeaponTag = "FriendlyWeapon";
			break;
		}
	}
	
	#endregion
	
	
	#region init mecb
	
	public void setMechModel(Transform amechmodel){
		mech = amechmodel;
		// Assigning a mech occupies the bay, and no new mech can be built until MechDestroyed
		// frees it.
		canBuild=false;
	}
	
	public void setMechBayPhase(BuildingPhase aphase){
		
		bldPhase = aphase;
		
		if(bldPhase == BuildingPhase.PrepareToLaunch){
			//BootUp
			MECH.GetComponent<_mech_behavior>().MECHSTATUS =  MechStatus.PrepareToLaunch;
			
			// Launch stays locked while the mech boots; clearLaunchingPara or MechRetruned unlock
			// it again.
			CanThisBuildLaunch = false;
		}
		
		if(bldPhase == BuildingPhase.Attacking){
			
			MECH.GetComponent<_mech_behavior>().MECHSTATUS =  MechStatus.Attacking;
			
		}
	}
	
	public void clearLaunchingPara(){
		MECH.GetComponent<_mech_behavior>().MECHSTATUS =  MechStatus.Idling;
		
		// The destination is zeroed, so LaunchMech without a new setLaunchDesPos call passes the
		// world origin as its destination.
		launchdestpos = new Vector3(0,0,0);
		
		canLaunch = true;
		mechInBase = true;
		
		
	}
	
	
	public void MechRetruned(){
		canLaunch = true;
		mechInBase = true;
		bldPhase =  BuildingPhase.Idling;
		
	}
	public void MechDestroyed(){
		
		canBuild = true;
		canLaunch = false;
		mechInBase = false;
		bldPhase =  BuildingPhase.Idling;
		
		mech = null;
	}
	
	#endregion

	#region getter/setter
	public bool CanThisBuildMech{
		get{return canBuild;}
		set{canBuild = value;}
	}
	
	public bool CanThisBuildLaunch{
		get{return canLaunch;}
		set{ canLaunch = value;}
	}
	
	public bool IsMechInBase{
		get{return mechInBase;}
		set{mechInBase = value;}
	}
	
	public Transform MECH{
		get{return mech;}
		set{mech = value;}
	}
	
	public Transform getMechBay(){
		return transform;
	}
	public Transform getSpawnPoint(){
		return mechspawnPoint;
	}
	
	public override BuildingtypeList BuildingType(){
		return thisbldtype;
	}
	
	public void setMechStatus(MechStatus amechstatus){
		
		MECH.GetComponent<_mech_behavior>().MECHSTATUS  =  amechstatus;
		
	}
	
	public void setLaunchDesPos(Vector3 apos){
		launchdestpos = apos;
		// A stored destination blocks further launch requests until the mech returns or the launch
		// parameters are cleared.
		canLaunch = false;
	}
	
	#endregion
	
	public void LaunchMech(){
		_transportlauncher atransportlauncher = new _transportlauncher();
		
		// The trip starts at the mech's current position; the mech is then marked in transit and
		// away, and the bay no longer counts it as present.
		atransportlauncher.init(mech.position, launchdestpos, mech, mySide, false);
		MECH.GetComponent<_mech_behavior>().MECHSTATUS = MechStatus.InTransit;
		MECH.GetComponent<_mech_behavior>().MechIsOnAwayMission();
		mechInBase = false;
		canLaunch = false;
	}
	
	#region ApplyDamage
	public override void ApplyDamage (int damage){
		if(destroyed){
			return;
		}
		
		if(MECH != null){
			// While the mech prepares to launch, the whole bay ignores damage, and that damage is
			// dropped rather than stored for later.
			if(MECH.GetComponent<_mech_behavior>().MECHSTATUS == MechStatus.PrepareToLaunch){
				return;
			}	
		}
		
		buildingHealth -=damage;
		
		if(buildingHealth <= 0){
			
			
			if(mySide == Side.AI){
				BattleControl.AIbuildingDestroyed();
			}
			
			if(mech != null){
				killMech();
			}
		
			// isPlayerView ends up true only when the camera's side equals this bay's side; for
			// example, an AI bay destroyed while the camera shows the player side passes false.
			bool isPlayerView = true;
			
			if(mySide == Side.AI && BattleControl.getCamSide() != Side.AI){
				isPlayerView = false;	
			}
			if(mySide == Side.Player && BattleControl.getCamSide() != Side.Player){
				isPlayerView = false;	
			}
			
			killBuilding(isPlayerView, adatamanager.checkFXSoundSetting());
			
			destroyed = true;
		}
				
	}

	void killMech(){
		
		MECH.GetComponent<_mech_behavior>().killMech();
		
	}
	
	
	public void PrepareToLaunch(){
		
		MECH.GetComponent<_mech_behavior>().MECHSTATUS = MechStatus.PrepareToLaunch;
		
		
		
	}
//end applt damage
	#endregion
}
