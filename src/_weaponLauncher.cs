/*
 * Drives one weapon mount. It fires rounds of shots from a spawn point, spacing shots with one
 * timer and pausing between rounds with a cooldown timer, and each timer advances by TickTock on
 * the calls that reach it. initWeaponLauncher must run first: it reads the WeaponInfo, finds the
 * battle controller by tag, and picks the tag and material by side. WeaponOperation does both
 * steps in one call, while FireWeapon and CoolDownCounter split the same work. Each shot is a new
 * FX-model instance whose flight comes from _assignWeaponBehavior, using the stored target or
 * position.
 */
using UnityEngine;

public class _weaponLauncher{

	Transform SpawnPoint;
	Transform Target;
	/// <summary>
	/// Nullable so assignBehavior can tell whether a ground position was set. clearTarget leaves it
	/// unchanged, and resetLauncher sets it to the zero vector rather than null.
	/// </summary>
	Vector3? TargetPos; 
	int shotsPerRound;
	int currentShotCount;
	GameObject weaponFxModel;
	Material weaponMaterial;
	string myTag;
	timer shotTimer;
	timer cooldowntimer;
	Side mySide;
	WeaponBehaviorType aweaponbehavior;
	WeaponInfo aWepInfo;
	bool isOnCoolDown;
	bool hastarget;
	dataManager adatamanager;
	soundPlayer fxSound;
	_battleCtrl_mk2 acontrol;
	
	public _weaponLauncher(){
	}
	
	public void initWeaponLauncher(WeaponInfo aweaponinfo,Transform spawnpoint,Side aSide,dataManager amanager){
	
		acontrol = GameObject.FindGameObjectWithTag("ScnControl").GetComponent<_battleCtrl_mk2>();
	
		aWepInfo = aweaponinfo;
		SpawnPoint = spawnpoint;
		shotsPerRound = aweaponinfo.Weapon_MultiShot_ShotPerRound;
		weaponFxModel = aweaponinfo.WeaponFXModel;
		adatamanager = amanager;
		mySide = aSide;
		isOnCoolDown = false;
		currentShotCount = 0;
		fxSound = new soundPlayer();
		fxSound.assignSource(spawnpoint.GetComponent<AudioSource>());
		
		// With 0, currentShotCount would already equal shotsPerRound, so no shot could ever fire.
		if(shotsPerRound == 0)
			shotsPerRound = 1;
		shotTimer = new timer();
		cooldowntimer = new timer();
		shotTimer.initTime(aweaponinfo.Weapon_MultiShot_TimeBetweenShot);
		cooldowntimer.initTime(aweaponinfo.WeaponCoolDownTime);
		aweaponbehavior = aweaponinfo.WeaponBeahavior;
		TargetPos = null;
		
		switch(aSide){
		
			case Side.Player:
				myTag = "FriendlyWeapon";
				weaponMaterial = Resources.Load(aweaponinfo.WeaponPathBlue) as Material;
		
				break;
			
			case Side.AI:
		
				myTag = "AIWeapon";
			
			 weaponMaterial = Resources.Load(aweaponinfo.WeaponPathRed) as Material;
		
				break;
		
		
		}
					
	
	}
	
	//Cooldown Time and Returns cooldown state.
	public  bool CoolDownCounter()
	{
		// Advances the cooldown until it is done, then resets it and zeroes the shot count to open
		// a new round. Unlike WeaponOperation, it ticks even while isOnCoolDown is false.
		if(!cooldowntimer.DoneTImeCounting())
		{
				cooldowntimer.TickTock();
			
		}else
		{
				cooldowntimer.resetTimer();
				isOnCoolDown = false;
				currentShotCount = 0;
		}
		
		
		
		return isOnCoolDown;
	}
	
	public void FireWeapon()
	{
		
		// A shot fires only while the round is incomplete and the shot timer has elapsed;
		// otherwise the timer just advances. With 3 shots per round, the third shot brings the
		// count to 3 and sets isOnCoolDown.
		if(currentShotCount != shotsPerRound)
		{
			if(shotTimer.DoneTImeCounting())
			{
				
				GameObject shot = GameObject.Instantiate(weaponFxModel)as GameObject;
				shot.renderer.material = weaponMaterial;
				shot.transform.position = SpawnPoint.position;
				shot.tag = myTag;
				
				assignBehavior(shot);
				
				currentShotCount ++;
								
				
				shotTimer.resetTimer();
			
				// Sound plays only when the camera's side matches this launcher's side and the
				// data manager's FX sound setting allows it.
				if(checkSound() && adatamanager.checkFXSoundSetting() ){
					fxSound.playAudio();
				}
		
		}else
		{
				shotTimer.TickTock();
		}
		
			if(currentShotCount == shotsPerRound)
			{
				isOnCoolDown = true;
			
			}
		}
	
	}
	
	private bool checkSound(){
		
		bool playSound = true;
		
		// Any side other than AI or Player keeps the default of true.
		if(mySide == Side.AI)
		{
			if(acontrol.getCamSide() != Side.AI)
				playSound = false;
		}
		else if(mySide ==Side.Player)
		{
			if(acontrol.getCamSide()!= Side.Player)
				playSound = false;
		}
		
		return playSound;
	}
	
	public void WeaponOperation()
	{
		
		if(isOnCoolDown)
		{
				// Here the cooldown timer advances only while isOnCoolDown is set. When it
				// finishes, the same call goes on to start the next round below.
				if(!cooldowntimer.DoneTImeCounting())
				{
					cooldowntimer.TickTock();
					
				}
				else
				{
					cooldowntimer.resetTimer();
					isOnCoolDown = false;
					currentShotCount = 0;
				}
		}
		
		if(currentShotCount != shotsPerRound)
		{
			if(shotTimer.DoneTImeCounting())
			{
			
				//Check for target
				if(!hastarget){
					// Nothing is reset on this path, so the next call checks the same shot timer
					// again and can fire as soon as a target exists.
					return;
				}
				
				GameObject shot = GameObject.Instantiate(weaponFxModel)as GameObject;
				shot.renderer.material = weaponMaterial;
				shot.transform.position = SpawnPoint.position;
				shot.tag = myTag;
				
				assignBehavior(shot);
				
				currentShotCount ++;
				
					
				shotTimer.resetTimer();
			
				if(checkSound() && adatamanager.checkFXSoundSetting())
				{
					fxSound.playAudio();
				}
		
		}else
		{
				shotTimer.TickTock();
		}
		
			if(currentShotCount == shotsPerRound)
			{
				isOnCoolDown = true;
			}
		}
	
	}
	
	public bool isWeaponOnCoolDown()
	{
		
		return isOnCoolDown;
	}
	
	public void setTarget(Transform atarget)
	{
	
		Target = atarget;
		hastarget = true;
		
	}
	
	public void setTargetPosition(Vector3 aposition){
	
		TargetPos = aposition;
		hastarget = true;
		
	}
	
	/// <summary>
	/// TargetPos is left in place, so a previously set position still selects the position branch
	/// in assignBehavior.
	/// </summary>
	public void clearTarget()
	{
	
		Target = null;
		hastarget = false;
	}
	
	public void resetLauncher()
	{
		
			shotTimer.resetTimer();
			cooldowntimer.resetTimer();
			
			currentShotCount = 0;
		
			Target = null;
			hastarget = false;
		
			// Uses the zero vector, not null, so later shots take the position overload in
			// assignBehavior until setTargetPosition replaces it.
			TargetPos = new Vector3(0.0f,0.0f,0.0f);
	}
	
	void assignBehavior(GameObject amodel)
	{
	
		_assignWeaponBehavior newBehavior = new _assignWeaponBehavior();
		
		if(TargetPos!=null)
		{
			// A set position takes precedence. Target is passed as well and may be null, along
			// with the root of the spawn point.
			newBehavior.AssignWeaponBehavior(amodel,aWepInfo,Target,mySide,SpawnPoint.root,(Vector3) TargetPos);
		}else{
			newBehavior.AssignWeaponBehavior(amodel,aWepInfo,Target,mySide,SpawnPoint.root);
		}
	}

}
