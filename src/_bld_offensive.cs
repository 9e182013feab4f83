/*
 * Runs a weapon-launching building that fires one projectile per spawn point in sequence and then
 * goes on cooldown. init loads the side's weapon material, collects spawn points with their
 * sounds, hides the depleted model, and sets up a cooldown timer and a shot timer. LaunchWeapon
 * starts the salvo, and FixedUpdate spawns a shot each time the shot timer is done. After the last
 * spawn point fires, the building shows its depleted model until the cooldown timer finishes and
 * restores the normal one. The aim point comes from setTargetPos, and between AboutToFire and the
 * end of the salvo the building takes no damage.
 */
using UnityEngine;
using System.Collections.Generic;

public class _bld_offensive : _bldBehavior {
	
	int bldHealth;
	int energyCost;
	int wepDamage;
	_battleCtrl_mk2 abattlecontrol;
	BuildingtypeList builldType;
	float travelSpeed;
	bool isOnCoolDown;
	bool startShotTime;
	bool startLaunch;
	Texture thumbnail;
	Transform targetmodel;
	GameObject depleteModel;
	Material wepMaterial;
	
	List<Transform> spawnpoints;

	
	WeaponBehaviorType wepbehaviortype;
	WeaponInfo awepInfo;
	string enemyWeaponTag;
	Side myside;
	
	
	timer cooldownTimer;
	timer shotTime;
	
	
	
	Vector3? targetPos;
	dataManager adatamanager;
	
	soundPlayer[] launchingSounds;
	int launchindex;
	
	int currentLaunchCount;
	float inbetweenTime;
	bool aboutToLaunch;
	bool destroyed;
	
	public override void init (BuildingInfo abldinfo, Side aside , dataManager amanager) {
		
		awepInfo  = abldinfo.BuildingWeapon;
		
		bldHealth = abldinfo.BuildingHealth;
		
		abattlecontrol = GameObject.FindGameObjectWithTag("ScnControl").GetComponent<_battleCtrl_mk2>();
		
		builldType = abldinfo.BuildingType;
		
		
		isOnCoolDown = false;
		
		thumbnail = abldinfo.BuildingThumbnail;
		
		energyCost = abldinfo.BuildingEnergyCost;
		
		myside = aside;
		
		adatamanager = amanager;
		
		inbetweenTime = abldinfo.BuildingWeapon.Weapon_MultiShot_TimeBetweenShot;
		
		spawnpoints = new List<Transform>();
		
		Transform[] allChildren = GetComponentsInChildren<Transform>();
		
		switch(myside){
		case Side.Player:
			enemyWeaponTag = "AIWeapon";
			// Player buildings load the blue material path and AI buildings the red one; any other
			// side leaves wepMaterial null.
			wepMaterial = Resources.Load(abldinfo.BuildingWeapon.WeaponPathBlue) as Material;
			break;
		case Side.AI:
			enemyWeaponTag = "FriendlyWeapon";
			wepMaterial = Resources.Load(abldinfo.BuildingWeapon.WeaponPathRed) as Material;
			break;
		}
		
		foreach(Transform child in allChildren){
			if(child.name.Contains("spawnpoint") && abldinfo.BuildingWeapon != null){
					
					// Beam weapons get a LineRenderer added to each spawn point.
					if(abldinfo.BuildingWeapon.WeaponType == WeaponType.Beam){
						
						child.gameObject.AddComponent<LineRenderer>();
						
					}
				
				spawnpoints.Add(child);
				
				child.GetComponent<AudioSource>().clip = awepInfo.WeaponSound;
				
				
			}
			// The child whose name contains "_deplete" is the depleted model, hidden until a salvo
			// has finished.
			if(child.transform.name.Contains("_deplete")){
				
				depleteModel = child.gameObject;
				child.GetComponent<Renderer>().enabled = false;
				
			}
		}
		
		launchingSounds = new soundPlayer[spawnpoints.Count];
		
		for(int i = 0 ; i < spawnpoints.Count ; i++){
			soundPlayer aplayer = new soundPlayer();
			aplayer.assignSource(spawnpoints[i].GetComponent<AudioSource>());
			launchingSounds[i] = aplayer;
		}
		
		cooldownTimer = new timer();
		cooldownTimer.initTime(abldinfo.BuildingWeapon.WeaponCoolDownTime);
		
		shotTime = new timer();
		// The shot timer starts with a goal of 0. spawnWeapon raises the goal to the between-shot
		// time after each shot and sets it back to 0 when the salvo ends.
		shotTime.initTime(0);
		
	}
	
	
	void FixedUpdate () {
		
		if(abattlecontrol.getGameStatus() == GameStatus.Pause){
			return;
		}
		
		if(isOnCoolDown){
			
			if(!cooldownTimer.DoneTImeCounting()){
				cooldownTimer.TickTock();
			}
			else{
				// When the cooldown ends, the timer, the model and both shot counters are reset,
				// so the next salvo starts again at spawn point 0.
				cooldownTimer.resetTimer();
				hideDepleteModel();
				launchindex =0;
				isOnCoolDown = false;
				currentLaunchCount = 0;
			}
			
		}
		
		if(startLaunch){
			if(!shotTime.DoneTImeCounting()){
				shotTime.TickTock();
			}
			else{
				spawnWeapon();
			}
		}
		
		
	}
	
	
	public void AboutToFire(){
		aboutToLaunch = true;
	}
	
	public void CancelFire(){
		aboutToLaunch = false;
	}
	
	public override void ApplyDamage (int damage){
		
		// Damage taken during AboutToFire is discarded, not deferred; the block lasts until
		// CancelFire is called or the salvo ends.
		if(aboutToLaunch){
			return;
		}
		
		bldHealth -=damage;
		
		if(bldHealth <=0 && !destroyed){
			destroyed = true;
			
			if(myside == Side.AI){
				abattlecontrol.AIbuildingDestroyed();
			}
			
			bool isPlayerView = true;
			
			if(myside == Side.AI && abattlecontrol.getCamSide() != Side.AI){
				isPlayerView = false;	
			}
			if(myside == Side.Player && abattlecontrol.getCamSide() != Side.Player){
				isPlayerView = false;	
			}
			
			killBuilding(isPlayerView, adatamanager.checkFXSoundSetting());
		
		}
	}
	
	public override BuildingtypeList BuildingType () {
		return builldType;
	}
	
	
	public override void LaunchWeapon(){
		startLaunch = true;
	}
	
	
	void spawnWeapon(){
			//reset shot time each shot
			if(spawnpoints.Count > 1){
			startShotTime = true;
			shotTime.setGoalTime(inbetweenTime);
			shotTime.resetTimer();
			}
		
		if(adatamanager.checkFXSoundSetting()){
			
			// Each shot plays the source of the spawn point it leaves from.
			launchingSounds[launchindex].playAudio();
		}
			
			GameObject wepFX =  Instantiate(awepInfo.WeaponFXModel.gameObject) as GameObject;
			
			wepFX.renderer.material =wepMaterial;
			
			
			wepFX.transform.position = spawnpoints[currentLaunchCount].position;
			
			_assignWeaponBehavior awepBehavior = new _assignWeaponBehavior();
			
			
				// A behavior is assigned only once a target position has been set; the aim point
				// it gets is that position moved 50 units lower on y.
				if(targetPos != null){
					
					Vector3 newpos = (Vector3) targetPos;
					newpos.y = newpos.y - 50;
					
					awepBehavior.AssignWeaponBehavior(wepFX,awepInfo,targetmodel,myside,null,newpos);
				}
			
				
			
			currentLaunchCount++;
			launchindex++;
			
			// With three spawn points, shots leave from indices 0, 1 and 2 on three timer
			// completions. After the third shot, currentLaunchCount equals 3, and the building
			// goes on cooldown and loses its damage immunity.
			if(currentLaunchCount == spawnpoints.Count){
			
			startLaunch = false;
			isOnCoolDown = true;
			showDepleteModel();
			//reset after launch is complete.....time still has the goaltime!
			shotTime.setGoalTime(0);
			shotTime.resetTimer();
				
				aboutToLaunch = false;
			}
			
			
	}
	
	
	void showDepleteModel(){
		//hide normal model, show depleted model
		
		gameObject.GetComponent<Renderer>().enabled = false;
		
		depleteModel.renderer.enabled = true;
		
		
		
	}
	
	void hideDepleteModel(){
		
		gameObject.renderer.enabled = true;
		
		depleteModel.renderer.enabled = false;
		
		
	}
	
	public bool IsBldOnCoolDown(){
		return isOnCoolDown;
	}
	
	
	
	//targetpos assignment
	
	public Texture getThumbnail(){
		return thumbnail;
	}
	
	public void setTargetPos(Vector3 apos){
		
		targetPos = apos;
		
	}
	
}
