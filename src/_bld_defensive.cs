/*
 * Drives a defensive turret that finds enemies inside its trigger sphere, turns a rotation bone
 * toward one of them, and fires through one weapon launcher per spawn point. init builds the
 * launchers, reads the sphere collider radius as range, and picks enemy tags from the side and
 * from the air or ground type. Air turrets take whichever enemy or enemy weapon entered last,
 * while ground turrets rescan the sphere into a list of mechs. LateUpdate ticks launcher
 * cooldowns, replaces lost or out-of-range mechs with the next listed one, turns the bone and
 * fires. ApplyDamage destroys the building once.
 */
using UnityEngine;
using System.Collections.Generic;

public class _bld_defensive : _bldBehavior {

	enum enemyType{
		Missile,
		Mech
	}
	
	_battleCtrl_mk2 abattlecontrol;
	List<_weaponLauncher> weaponlaunchers;
	dataManager adatamanager;
	WeaponBehaviorType currentWeaponType;
	enemyType currentEnemyType;
	DefensiveType currentDefensiveType;
	bool hasTarget;
	bool isMultiShot;
	bool canTrack;
	Vector3 targetPos;
	string enemytag;
	string enemyWeaponTag;
	
	Transform currentarget;
	List<Transform> targetlist;
	float range;
	BuildingtypeList bldtype;
	Side myside;
	
	List<Transform> spawnpoints;
	WeaponBehaviorType wepbehaviortype;
	WeaponType weapontype;
	int bldHealth;
	DefensiveType bldDefType;
	
	Quaternion defaultRot;
	Transform rotationBone;
	bool destroyed;

	#region init, get range, assign variables
	public override void init (BuildingInfo abldinfo,Side aside, dataManager amanager) {
		
		weaponlaunchers = new List<_weaponLauncher>();
		
		targetlist = new List<Transform>();
		spawnpoints = new List<Transform>();
		
		
		myside = aside;
		
		// Range is the sphere's local radius, so the distance check in LateUpdate matches the
		// trigger only when the object is unscaled.
		range = GetComponent<SphereCollider>().radius;
		
		abattlecontrol = GameObject.FindGameObjectWithTag("ScnControl").GetComponent<_battleCtrl_mk2>();
		
		
		adatamanager = amanager;
		
		currentWeaponType = abldinfo.BuildingWeapon.WeaponBeahavior;
		
		Transform[] allChildren = GetComponentsInChildren<Transform>();
		
		
		
		foreach(Transform child in allChildren){
			if(child.name.Contains("spawnpoint")){
				spawnpoints.Add(child);
				// Each spawn point must carry an AudioSource, which gets the weapon sound before
				// its launcher is created.
				child.GetComponent<AudioSource>().clip = abldinfo.BuildingWeapon.WeaponSound;
				
			}
			if(child.name.Contains("rotation")){
				
				rotationBone = child;
				defaultRot = child.localRotation; //get default rotation
				
			}
		}
		
		for(int i = 0 ; i < spawnpoints.Count ; i++){_weaponLauncher awepLauncher = new _weaponLauncher();
			awepLauncher.initWeaponLauncher(abldinfo.BuildingWeapon, spawnpoints[i] ,myside, amanager);
			
			weaponlaunchers.Add(awepLauncher);
		}
		
		bldDefType = abldinfo.BuildingDefensiveType;
		bldtype = abldinfo.BuildingType;
		
		bldHealth = abldinfo.BuildingHealth;
		
		
		// Ground turrets leave enemyWeaponTag unset; their trigger handling rescans for mechs
		// instead of comparing tags.
		if(myside == Side.Player){
			
			if(abldinfo.BuildingDefensiveType == DefensiveType.Air){
				
				enemytag = "AIAirForce";
				enemyWeaponTag = "AIAirWeapon";
				
				currentEnemyType = enemyType.Missile;
				
			}
			if(abldinfo.BuildingDefensiveType == DefensiveType.Ground){
				
				enemytag = "AIMech";
				currentEnemyType = enemyType.Mech;
				
				
			}			
			
		}
		
		if(myside == Side.AI){
			
			if(abldinfo.BuildingDefensiveType == DefensiveType.Air){
				
				enemytag = "FriendlyAirForce";
				enemyWeaponTag = "FriendlyAirWeapon";
				
				currentEnemyType = enemyType.Missile;
				
			}
			if(abldinfo.BuildingDefensiveType == DefensiveType.Ground){
				
				enemytag = "FriendlyMech";
				currentEnemyType = enemyType.Mech;
				
				
			}	
		}
	}
	
	#endregion
	
	#region update
	void LateUpdate () {
		
		// While paused, cooldowns don't advance, and nothing is turned or fired.
		if(abattlecontrol.getGameStatus() == GameStatus.Pause){
			return;
		}
		foreach(_weaponLauncher awepLauncher in weaponlaunchers){
			if(awepLauncher.isWeaponOnCoolDown()){
				awepLauncher.CoolDownCounter();
			}
		}
		
		if(hasTarget){

			if(currentarget == null){
				
				// A destroyed target reads as null here. Ground turrets try the next listed mech,
				// while air turrets stop and clear their launchers.
				if(currentEnemyType == enemyType.Mech){
					assignNextMechTarget();
				}
				else{
					currentarget = null;
					hasTarget = false;
					resetWeapon();
				}

			}
			
			if(currentarget == null){
				
				return;
			}
			
			GroundTracking();
			
			
			
			if(currentEnemyType == enemyType.Mech){
				
				//check if mech is gone, next targetlist
				float dist = Vector3.Distance(transform.position, currentarget.position);
				
				// Mechs leaving range are dropped here as well as in OnTriggerExit, since the exit
				// trigger only handles mechs in transit; the turret moves on to the next listed mech.
				if(dist > range){
					
					targetlist.Remove(currentarget);
					currentarget = null;
					assignNextMechTarget();
					return;
				}
				
			}
			
			foreach(_weaponLauncher awepLauncher in weaponlaunchers){
				AssignWeaponPara();
				awepLauncher.FireWeapon();
			}
			
		}
	}
//end update
	#endregion
	
	#region MechCounting
	void assignNextMechTarget(){
		
		// Every non-null entry overwrites currentarget, so the last live mech in the list wins;
		// with entries [A, null, B], the turret picks B.
		foreach(Transform targets in targetlist){
			
			if(targets != null){
				
				currentarget = targets;
				
			}
			
		}
		
		if(currentarget == null){
			hasTarget = false;
			
			// resetWeapon also empties targetlist, so a later ground target must come from a fresh
			// getTargets scan.
			resetWeapon();
		}
		
		
	}
	
	void resetWeapon(){
		
		foreach(_weaponLauncher awepLauncher in weaponlaunchers){
			awepLauncher.resetLauncher();
		}
		
		targetlist = new List<Transform>();
	}
	
	#endregion
	#region GetTargets
	void getTargets(){
		
		// The overlap uses the same range as the trigger. Only colliders tagged with the enemy
		// tag, where that tag also contains "Mech", are listed, and each transform is added once
		// even if it has several colliders.
		Collider[] enemies = Physics.OverlapSphere(transform.position, range);
		
		targetlist = new List<Transform>();
		
		foreach(Collider enemy in enemies){
			
			GameObject enemyObj = enemy.gameObject;
			
			if(enemyObj.tag == enemytag){
				if(enemyObj.tag.Contains("Mech")){
					

	
					if(!targetlist.Contains(enemyObj.transform)){
						targetlist.Add(enemyObj.transform);
						
					}
					
					
				}
			}

		}
		
		
		if(currentEnemyType == enemyType.Mech){
		
			if(targetlist.Count > 0){
				currentarget = targetlist[0];
				

			}
			
		}

		// hasTarget is only set true here and never cleared, so an empty scan leaves the previous
		// state as it was.
		if(currentarget != null){
			
			hasTarget = true;

		}
		
	}
	#endregion
	#region target calc
	
	void setTargetPos(){
		
		// The target must carry a BoxCollider. The aim point takes the vertical center of its
		// bounds with the transform's x and z, so a tall mech is aimed at mid-body rather than at
		// its pivot.
		Collider targetCol = currentarget.GetComponent(typeof (BoxCollider)) as Collider;
		
		float targetCenterY = targetCol.bounds.center.y;
		
		targetPos = new Vector3(currentarget.position.x,targetCenterY,currentarget.position.z);
		
	}
	

	
void GroundTracking () {
		
	//get vector local to my AASurface of the target we want to align
		Vector3 localTarget = rotationBone.InverseTransformPoint(currentarget.position);
	
		// Atan2(x, y) gives the signed angle from the bone's local y axis to the target; a target
		// lying straight along local x yields 90.
		float targetAngle = Mathf.Atan2(localTarget.x, localTarget.y) * Mathf.Rad2Deg;
		
		// The turn is proportional to the remaining angle, so it slows as it closes in: at 90
		// degrees and a 0.02 s frame, the bone turns 3.6 degrees, then less on each following
		// frame.
		rotationBone.Rotate(0,0,targetAngle * Time.deltaTime * 2f);

	
	}
	
	void AirTracking(){
		
		//get vector local to my AASurface of the target we want to align
		Vector3 localTarget = rotationBone.InverseTransformPoint(currentarget.position);
	
		float targetAngle = Mathf.Atan2(localTarget.y, localTarget.z) * Mathf.Rad2Deg;
		
		rotationBone.Rotate(0,0,targetAngle * Time.deltaTime * .25f);
		
	}
	
	#endregion
	
	#region onTrigger stuff
	
	void OnTriggerEnter(Collider other){
		
		// Air turrets switch to the newest entering enemy aircraft or enemy air weapon, dropping
		// the previous target.
		if(currentEnemyType == enemyType.Missile){
			
			
			if(other.tag == enemyWeaponTag || other.tag == enemytag){
				currentarget = other.transform;
				hasTarget = true;
			
			}
		}
		else{
			// Ground turrets rebuild the whole list whenever anything enters and then retarget to
			// the first listed mech.
			getTargets();
		}
		
	}
	
	void OnTriggerExit(Collider other){
	
		if(other.gameObject.transform == currentarget){
			
			GameObject go = other.gameObject;
			
			if(go!= null && go.GetComponent<_mech_behavior>()){
					
					_mech_behavior who = go.GetComponent<_mech_behavior>();
					
					// Mechs that aren't in transit are left alone here; the distance check in
					// LateUpdate drops them instead.
					if(who.MECHSTATUS  == MechStatus.InTransit){
						
						//this mech is out of range -> next mech
						
						int indx = targetlist.IndexOf(go.transform);
						targetlist.RemoveAt(indx);
						
						if(targetlist.Count == 0){
							currentarget = null;
							hasTarget = false;
							resetWeapon();
						}
						else{
							// The exited mech is already out of the list, so assignNextMechTarget
							// chooses among the remaining mechs.
							assignNextMechTarget();
						}
						
					}//end if mech is in transit
					
			}//end if mech
			else{
				
				//this is missile, ground wep or mech that was killed by somebody else
				hasTarget = false;

					currentarget = null;
				
				resetWeapon();
				
			}
			

			
	
		}
	}

	#endregion
	
	#region assign Weapon Paras
	void AssignWeaponPara(){
		
		//assign weapon based on behavior patterns!
		
		if(currentWeaponType == WeaponBehaviorType.MultiShots || currentWeaponType == WeaponBehaviorType.OneShotStraight){
			
				setTargetPos();
			
			
			
			foreach(_weaponLauncher awepLauncher in weaponlaunchers){
				awepLauncher.setTargetPosition(targetPos);
			}
		}
		
		if(currentWeaponType == WeaponBehaviorType.Tracking){
			
			foreach(_weaponLauncher awepLauncher in weaponlaunchers){
				awepLauncher.setTarget(currentarget);
			}
		}
	
	}
	#endregion
	
	#region last methods
	
	public DefensiveType getBldDefType(){
		return bldDefType;
	}
	
	public override BuildingtypeList BuildingType(){
		return bldtype;
	}
	#endregion
	
	#region ApplyDamage
	public override void ApplyDamage (int damage) {
		
		bldHealth -= damage;
		
		// The destroyed flag makes the kill sequence run once, even though damage keeps arriving
		// and health keeps falling below zero.
		if(bldHealth <=0 && !destroyed){
			destroyed = true;
			
			bool isPlayerView = true;
			
			if(myside == Side.AI){
				abattlecontrol.AIbuildingDestroyed();
			}
			
			if(myside == Side.AI && abattlecontrol.getCamSide() != Side.AI){
				isPlayerView = false;	
			}
			if(myside == Side.Player && abattlecontrol.getCamSide() != Side.Player){
				isPlayerView = false;	
			}
			
			killBuilding(isPlayerView, adatamanager.checkFXSoundSetting());
		}
		
	}
//end ApplyDamage
	#endregion
}
