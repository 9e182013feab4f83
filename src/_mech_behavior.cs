/*
 * Drives one combat unit in Unity: Init reads health, speed and weapons from the unit info, takes
 * its reach from the SphereCollider radius, binds a weapon launcher to each named child hardpoint,
 * and picks enemy tags by side. FixedUpdate then runs one routine per physics step based on
 * currentStatus: attacking closes to range, strafes on a timer and fires; seeking wanders and
 * rescans every few seconds; defending fights enemies caught in its sphere, then walks back to the
 * mechbay; in transit it stands idle. getTarget is the shared decision point that sets Attacking
 * or SeekingTarget, and after two empty scans it sends the unit home by transport, as does the 45
 * second battle timer. Init must run before the first FixedUpdate, since FixedUpdate reads
 * abattleControl, which only Init sets.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class _mech_behavior : MonoBehaviour
{

	//====================================MECH STATUS=================================================
	enum MechBattleMovementStatus
	{
		/// <summary>
		/// Rolled at random by setStrifeDirection; each value maps to a travel vector and an
		/// animation name there.
		/// </summary>
		Forward,
		Back,
		StrafeLeft,
		StafeRight,
		StandStill,
	}
	
	MechBattleMovementStatus MechStrifeMovement;
	
	enum MechTravelDirection
	{
		Forward,
		Backward,
		Left,
		Right,
	}
	
	/// <summary>
	/// Last rolled seeking heading; setSeekingDirection compares the new roll to it to decide
	/// whether to rotate.
	/// </summary>
	MechTravelDirection aMechSeekingDirection;
	
	/// <summary>
	/// Selects the routine FixedUpdate runs; other units read it through MECHSTATUS to skip targets
	/// that are in transit.
	/// </summary>
	MechStatus currentStatus;

	//=================================================MECH PROPERTIES=============================================

	Vector3 defaultRotation;
	/// <summary>
	/// Spawn point of the mechbay, captured in Init; walkTobase and setHomeBaseCoordinate snap the
	/// unit here on arrival.
	/// </summary>
	Vector3 homePosition;
	/// <summary>
	/// Direction in the unit's local space; MechMovement scales it by currentSpeed each step.
	/// </summary>
	Vector3 travelvector;
	Vector3 rotationvector;
	int mechHealth;
	Side mechSide;
	List<_weaponLauncher> weaponlaunchers;
	List<Transform> spawnpoints;
	float currentSpeed;
	float moveSpeed;
	float combatSpeed;
	float standStillSpeed;
	/// <summary>
	/// Goal times set in Init: strife 3, seek 3, battle 45, home 10.
	/// </summary>
	timer strifeTimer;
	timer seekTimer;
	timer battleTimer;
	timer homeTimer;
	Transform currentTarget;
	/// <summary>
	/// Enemy mechs seen while defending; destroyed entries are not removed, only skipped.
	/// </summary>
	List<Transform> DefensiveTargets;
	string enemyBuildingTag;
	string enemyMechTag;
	string enemyWeapon;
	/// <summary>
	/// Counts getTarget scans that found nothing; only callTransportHome resets it.
	/// </summary>
	int noTargetCount;
	
	
	//============================MECH ANIMATION CACHE==============================================\\
	
	string animName;

	//==============================MECH CACHE==================================================
		
	Texture thumbNail;
	Transform myMechbay;
	/// <summary>
	/// Radius of this object's SphereCollider, used as both weapon reach and scan radius.
	/// </summary>
	float range;
	float safeRange;
	/// <summary>
	/// Set in Init and cleared by killMech; gates the mechbay notification in deductHealth.
	/// </summary>
	bool hasMechbay;
	bool isOnAwayMission;
	bool canReturnBase;
	bool needToRotate;
	/// <summary>
	/// Ensures the away-mission count is lowered at most once when this unit dies.
	/// </summary>
	bool hasNottified;
	/// <summary>
	/// Guards the death steps in deductHealth, since Destroy takes effect only at the end of the
	/// frame and more damage can arrive first.
	/// </summary>
	bool isDead;
	
	/// <summary>
	/// Armed by CheckForGroundCollision; OnCollisionEnter then sets hasTouchedDown, which
	/// IsMechOnGround reports.
	/// </summary>
	bool canCheckForGround;
	bool hasTouchedDown;
	
	//==============================BATTLE CONTROLLER CACHE==============================================
	
	_battleCtrl_mk2 abattleControl;
	
	//=============================INITIALZER===================================================
	
	
	public void Init (MechInfo amechinfo , Transform amechbay , Side aside)
	{
		
		mechHealth = amechinfo.MechHealth;
		
		mechSide = aside;
		
		// Battle controller found in the scene; used for pause state, data manager, camera side
		// and mission counts.
		abattleControl = FindObjectOfType (typeof (_battleCtrl_mk2)) as _battleCtrl_mk2;
		
		moveSpeed = amechinfo.MechMovementSpeed;
		
		// Combat moves run at half walking speed, for example 10 becomes 5.
		combatSpeed = moveSpeed * 0.5f;
		
		standStillSpeed = 0.0f;
		
		// A SphereCollider on this object is required; its radius sets the range.
		range = transform.GetComponent<SphereCollider> ().radius;
		
		// Inside 35 percent of range the unit backs away, for example radius 100 gives a safe
		// range of 35.
		safeRange = range * 0.35f;
		
		//===================================CALL TIMERS===============================================
		
		battleTimer = new timer ();
		
		seekTimer = new timer ();
		
		strifeTimer = new timer ();

		battleTimer.initTime (45.0f);
		
		seekTimer.initTime (3.0f);
		
		strifeTimer.initTime (3.0f);
		
		homeTimer = new timer ();
		
		
		
		homeTimer.initTime (10.0f);

		List<WeaponInfo> SpawnWeapons = amechinfo.MechWeapons;
		// Hardpoint names in MechHPName line up by index with the weapons in MechWeapons.
		List<string> sppawn = amechinfo.MechHPName;
		
		spawnpoints = new List<Transform> ();
		Transform[] hardpoints = transform.GetComponentsInChildren<Transform> ();
		
		// GetComponentsInChildren includes this transform too; each child whose name is listed is
		// inserted at that name's index.
		foreach (Transform t in hardpoints)
		{
			if (sppawn.Contains (t.name))
			{
				int hpIndex = sppawn.IndexOf (t.name);
				spawnpoints.Insert (hpIndex, t);
			}
		}
		
		weaponlaunchers = new List<_weaponLauncher> ();

		foreach (Transform t in spawnpoints)
		{
			// The hardpoint's position in spawnpoints picks the weapon at the same index; each
			// hardpoint needs an AudioSource for the weapon sound.
			int index = spawnpoints.IndexOf (t);
			
			_weaponLauncher launcher = new _weaponLauncher ();
			
			launcher.initWeaponLauncher (SpawnWeapons [index], t, mechSide , abattleControl.getDataManager ());
			
			weaponlaunchers.Add (launcher);
			
			t.GetComponent<AudioSource> ().clip = SpawnWeapons [index].WeaponSound;
			
		}

		
		// A side other than Player or AI leaves all three tags null.
		switch (aside)
		{
		case Side.Player:
			enemyMechTag = "AIMech";
			enemyBuildingTag = "AIBuilding";
			enemyWeapon = "AIWeapon";
			
			break;
			
		case Side.AI:
			enemyMechTag = "FriendlyMech";
			enemyBuildingTag = "FriendlyBuilding";
			enemyWeapon = "FriendlyWeapon";
			break;
		}

		hasMechbay = true;
		
		currentStatus = MechStatus.Idling;
		
		animName = "idle";
		
		// Animations are started only through explicit Play calls.
		transform.animation.playAutomatically = false;
		
		// Restored whenever the unit is put back at its mechbay.
		defaultRotation = transform.eulerAngles;
		
		myMechbay = amechbay;
		
		// The mechbay transform must carry _bld_Mechbay.
		homePosition = myMechbay.GetComponent<_bld_Mechbay>().getSpawnPoint().position;
		
		thumbNail = amechinfo.MechThumbnail;

		DefensiveTargets = new List<Transform> ();
		
		hasNottified = false;
		
		//-----check to see if there is any enemy nearby in case mech was spawn near enemy
		
		if (mechSide == Side.Player)
		{
			// A unit spawned while its side is under attack scans at once and enters Defending.
			if (abattleControl.isPlayerUnderAttack)
			{
				getDefensiveTargets (transform.position);
			}
		 
		}
		
		if (mechSide == Side.AI)
		{
			_ai_behavior ai = abattleControl.gameObject.GetComponent<_ai_behavior> ();
			
			if (ai.isAIUnderAttack)
			{
				getDefensiveTargets (transform.position);
			}	
		}
		
		
	}

	//====================================BATTLE OPERATION OVERIDE====================================================
	
	void FixedUpdate ()
	{
		//-----Check to see if battle is paused-----
		
		if (abattleControl.getGameStatus () == GameStatus.Pause)
		{
			// While paused nothing runs, timers included, so no battle time passes.
			return;
		}
		
		
		// The battle timer ticks only while attacking or seeking; when it finishes the unit is
		// sent home.
		if (currentStatus == MechStatus.Attacking || currentStatus == MechStatus.SeekingTarget)
		{
			if (battleTimer.DoneTImeCounting ())
			{ 
				callTransportHome ();
			}
			else
			{
				battleTimer.TickTock ();
			}
			
		}
		
		// Separate ifs rather than else-if: when AttackOperation switches to SeekingTarget,
		// SeekingOperaion also runs in the same step, while callTransportHome above sets
		// InTransit, which skips both.
		if (currentStatus == MechStatus.Attacking)
		{
			AttackOperation ();	
		 
		}
		
		if (currentStatus == MechStatus.Defending)
		{
			// canReturnBase is set by setHomeBaseCoordinate once no defensive target remains.
			if (! canReturnBase)
			{
				DefensiveOperation ();
			}
			else
			{
				walkTobase ();
			}
		
		}
		
		if (currentStatus == MechStatus.SeekingTarget)
		{
			SeekingOperaion ();
		}

		// In transit the unit only clears its target and idles; it moves nothing itself.
		if (currentStatus == MechStatus.InTransit)
		{
		   
			currentTarget = null;
			
		   
			animName = "idle";
		   
			animation.Play (animName);
		   
			currentSpeed = standStillSpeed;
		
		
		}
		
	}
	
	//================================ATTACK OPERATION LOGIC========================================
	
	void AttackOperation ()
	{
		// getTarget may itself switch status and, after two empty scans, call the transport home.
		if (currentTarget == null)
		{
			getTarget (transform.position);
			
		}
		
		// No target: switch to seeking and reset every launcher and the strife timer.
		if (currentTarget == null)
		{
			
			currentStatus = MechStatus.SeekingTarget;
			
			foreach (_weaponLauncher launcher in weaponlaunchers)
			{
				launcher.resetLauncher ();
			
			}
			
			strifeTimer.resetTimer ();
			
			return;
		}

		
		
		// Example with range 100: at 120 the unit walks forward, at 50 it strafes and fires, at 20
		// it also backs away.
		float adist = Vector3.Distance (transform.position, currentTarget.position);
		
		bool inRange = true;
		
		bool tooClose = false;
		
		if (adist > range)
		{
			inRange = false;
		}
		
		if (adist < safeRange)
		{
			tooClose = true;
		}
		
		if (inRange)
		{
			
			
			// A new strafe roll only when the timer is done and the target is not too close;
			// otherwise the timer keeps ticking.
			if (strifeTimer.DoneTImeCounting () && ! tooClose)
			{
				strifeTimer.resetTimer ();
				setStrifeDirection ();
			}
			else
			{
				strifeTimer.TickTock ();
			}
			
			// Backing away overrides any strafe direction set this step.
			if (tooClose)
			{
				
				travelvector = Vector3.back;
				
				currentSpeed = combatSpeed;
				
				animName = "movebackward";
				
				animation.Play (animName);
				
			}
			
			
			// The target needs a BoxCollider; launchers aim at its center height.
			Vector3 targetVec = setTargetPos ();
			
			foreach (_weaponLauncher launcher in weaponlaunchers)
			{
				launcher.setTargetPosition (targetVec);
				launcher.WeaponOperation ();
			}
			
		}
		
		
		// Out of range the unit walks along its current facing at full speed.
		if (! inRange)
		{
			travelvector = Vector3.forward;
			
			animName = "moveforward";
			
			currentSpeed = moveSpeed;
			
			animation.Play (animName);
		 

		}
		
		// Making sure the mech look at the enemy target only
		// to maintain an unique look at of the terrain surround
		
		if (adist > 80.0f)
		{
			// The target is flattened to the unit's own height so it turns without tilting; within
			// 80 units it keeps the heading it has.
			Vector3 enemyPos = new Vector3 (currentTarget.position.x, transform.position.y, currentTarget.position.z);
			transform.LookAt (enemyPos);
	 
		}
		
		
		
		
		
		// Applies whatever travel vector and speed the branches above set.
		MechMovement ();
		
		
	}

	//=========================================BUILDING LOCKDOWN========================================\\
	
	void DefensiveOperation ()
	{  
		if (currentTarget == null)
		{
			// Takes the first listed enemy that is not in transit, or heads home if none.
			AssignNextDefensiveTarget ();
			
		}
		
		// Targets must carry _mech_behavior; an enemy boarding transport is swapped for the next
		// one.
		if (currentTarget != null && currentTarget.GetComponent<_mech_behavior> ().MECHSTATUS == MechStatus.InTransit)
		{
			AssignNextDefensiveTarget ();
			
		}
		
		if (currentTarget == null)
		{
			// setHomeBaseCoordinate either snaps home within 40 units or sets canReturnBase so
			// walkTobase runs from the next step.
			setHomeBaseCoordinate ();
			
			return;
			 
		}

		float adist = Vector3.Distance (transform.position, currentTarget.position);
		
		bool inRange = true;
		
		bool tooClose = false;
		
		if (adist > range)
		{
			inRange = false;
		}
		
		if (adist < safeRange)
		{
			tooClose = true;
		}
		
		if (inRange)
		{
			if (strifeTimer.DoneTImeCounting () & ! tooClose)
			{
				strifeTimer.resetTimer ();
				setStrifeDirection ();
			}
			else
			{
				strifeTimer.TickTock ();
			}
			
			
			if (tooClose)
			{
				
				travelvector = Vector3.back;
				
				currentSpeed = combatSpeed;
				
				animName = "movebackward";
				
				animation.Play (animName);
				
			}
			
			Vector3 targetVec = setTargetPos ();
			
			foreach (_weaponLauncher launcher in weaponlaunchers)
			{
				launcher.setTargetPosition (targetVec);
				launcher.WeaponOperation ();
			}
			
		}
		
		
		if (! inRange)
		{
			
			// Unlike the attack routine, out of range the unit turns fully toward the target,
			// pitch included.
			transform.LookAt (currentTarget.position);
			
			animName = "moveforward";
			
			animation.Play (animName);
			
			currentSpeed = moveSpeed;
		
			travelvector = Vector3.forward;
			
		}
		
		if (adist > 80.0f)
		{
			Vector3 enemyPos = new Vector3 (currentTarget.position.x, transform.position.y, currentTarget.position.z);
			transform.LookAt (enemyPos);
	 
		}
			
		
		MechMovement ();
		
		
	}
	
	void SeekingOperaion ()
	{
		// Every 3 seconds it rescans; setSeekingDirection runs even when a target was found,
		// overriding the strafe move getTarget just set.
		if (seekTimer.DoneTImeCounting ())
		{
			seekTimer.resetTimer ();
			getTarget (transform.position);
			setSeekingDirection ();
			
		}
		else
		{
			seekTimer.TickTock ();
		}
		
		MechMovement ();
		
		
	}
	
	
	
	/// <summary>
	/// Returns the target's x and z with y at its BoxCollider's center, so shots aim at mid-height.
	/// </summary>
	Vector3 setTargetPos ()
	{
		
		Collider coll = currentTarget.GetComponent<BoxCollider> ();
		
		float cy = coll.bounds.center.y;
		
		return new Vector3 (currentTarget.position.x , cy , currentTarget.position.z);
	}
	
	
	void setStrifeDirection ()
	{
		// Picks uniformly among all five values; StandStill keeps the mech in place, idling.
		Array movements = Enum.GetValues (typeof (MechBattleMovementStatus));
		
		MechStrifeMovement = (MechBattleMovementStatus) movements.GetValue (UnityEngine.Random.Range (0, movements.Length));
		
		switch (MechStrifeMovement)
		{
		case MechBattleMovementStatus.Forward:
			travelvector = Vector3.forward;
			animName = "moveforward";
			break;
			
		case MechBattleMovementStatus.Back:
			travelvector = Vector3.back;
			animName = "movebackward";
			break;
			
		case MechBattleMovementStatus.StafeRight:
			travelvector = Vector3.right;
			animName = "moveright";
			break;
			
		case MechBattleMovementStatus.StrafeLeft:
			travelvector = Vector3.left;
			animName = "moveleft";
			break;
			
		case MechBattleMovementStatus.StandStill:
			travelvector = Vector3.zero;
			animName = "idle";
			break;
			
		}
		
		// Every strafe roll uses combat speed; StandStill moves nothing because its vector is
		// zero.
		currentSpeed = combatSpeed;
		
		animation.Blend (animName, 0.15f, 0.5f);
		
		animation.Play (animName);
		
	}
	
	void setSeekingDirection ()
	{
		MechTravelDirection oldDirection = aMechSeekingDirection;
		
		Array directions = Enum.GetValues (typeof (MechTravelDirection));
		
		aMechSeekingDirection = (MechTravelDirection) directions.GetValue (UnityEngine.Random.Range (0, directions.Length));
		
		// Rolling the same direction keeps the current heading; the walk forward is set either
		// way, as strafing in an attack since the earlier roll may have changed it.
		if (oldDirection == aMechSeekingDirection)
		{
			needToRotate = false;
		}
		else
		{
			needToRotate = true;
		}
		
		switch (aMechSeekingDirection)
		{
		// Angles are absolute world yaw, not turns from the current facing: Right 90, Backward
		// 180, Left 270.
		case MechTravelDirection.Forward:
			rotationvector = new Vector3 (0.0f, 0.0f, 0.0f);
			
			break;
			
		case MechTravelDirection.Backward:
			rotationvector = new Vector3 (0.0f, 180.0f, 0.0f);
			break;
			
		case MechTravelDirection.Left:
			rotationvector = new Vector3 (0.0f, 270.0f, 0.0f);
			break;
			
		case MechTravelDirection.Right:
			rotationvector = new Vector3 (0.0f, 90.0f, 0.0f);
			break;
			
		}
		
		animName = "moveforward";
		
		animation.Play (animName);
		
		currentSpeed = moveSpeed;
		
		travelvector = Vector3.forward;
		
		if (needToRotate)
			transform.eulerAngles = rotationvector;
		
	}
	
	
	/// <summary>
	/// Clears targets, timers and speed, sets InTransit, and starts a transport from the current
	/// position to the mechbay spawn point.
	/// </summary>
	void callTransportHome ()
	{
		hasTouchedDown = false;
		
		animName = "idle";
		
		// Reset so the next mission starts with no empty scans counted.
		noTargetCount = 0;
		
		animation.Play (animName);
		
		currentTarget = null;
		
		battleTimer.setGoalTime (45.0f);
		
		battleTimer.resetTimer ();
		
		seekTimer.resetTimer ();
		
		strifeTimer.resetTimer ();
		
		currentSpeed = standStillSpeed;
		
		MECHSTATUS = MechStatus.InTransit;
		
		_transportlauncher transport = new _transportlauncher ();
		
		transport.init (transform.position, myMechbay.GetComponent<_bld_Mechbay>().getSpawnPoint().position, transform, mechSide, true);
		
	}
	
	void MechMovement ()
	{
		// Space.Self makes travelvector relative to the facing; for example right at speed 5 with
		// a 0.02 step moves 0.1 units to its right.
		transform.Translate (travelvector * currentSpeed * Time.deltaTime, Space.Self);
		
	}

		
	public void ApplyDamage (int damage)
	{
		// Damage is ignored while preparing to launch or in transit.
		if (currentStatus == MechStatus.PrepareToLaunch || currentStatus == MechStatus.InTransit) return;
		
		deductHealth (damage);
		
	}
	
	void deductHealth (int damage)
	{
		mechHealth -= damage;

		// For example health 30 and damage 50 leaves -20 and the unit dies; isDead stops the steps
		// below from repeating.
		if (mechHealth <= 0 && ! isDead)
		{
			isDead = true;
			
			if (hasMechbay)
				myMechbay.GetComponent<_bld_Mechbay>().MechDestroyed ();
			
			// PERFORM OFFENSIVE NOTIFICATION
			
			if (isOnAwayMission && ! hasNottified)
			{
				// A unit dying on an away mission lowers its side's offensive count.
				switch (mechSide)
				{
				    case Side.Player:
				        abattleControl.DeductAwayMechCount ();
				        break;
				
				    case Side.AI:
				        abattleControl.gameObject.GetComponent<_ai_behavior> ().DeductOffensiveMech ();
				        break;
				}
				
				hasNottified = true;
				
			}

			//-----rearrange exp position to top of mech-----

			float expY = (GetComponent<BoxCollider> ().bounds.max.y + transform.position.y) * 0.5f;
			// The explosion sits halfway between the pivot height and the top of the BoxCollider,
			// for example pivot 0 and top 20 gives 10.
			Vector3 expPos = new Vector3 (transform.position.x, expY, transform.position.z);
			GameObject explosion = Instantiate (Resources.Load ("ArtAsset/FX/exp_large"), expPos, Quaternion.identity) as GameObject;
			
			bool playSFX = false;
			
			// Sound plays only for AI units, when the camera is on the AI side or the unit is on
			// an away mission, and only if the FX sound setting allows.
			if (mechSide == Side.AI)
			{
				if (abattleControl.getCamSide() == Side.AI)
				playSFX = true;
				
				if (abattleControl.getCamSide() == Side.Player && isOnAwayMission)
				{
					playSFX = true;
				}
				
			}
			
			if (playSFX && abattleControl.getDataManager().checkFXSoundSetting())
			{
				explosion.GetComponent<AudioSource> ().Play ();
			}
			
			explosion.AddComponent<autokill> ();
			explosion.GetComponent<autokill> ().init (1.5f);
			
			
			
			Destroy (gameObject);
			
		}
		
	}
		
	void OnTriggerEnter (Collider collider)
	{
		// Only while defending or idling: the first enemy mech triggers a full scan that enters
		// Defending; later ones are appended.
		if (currentStatus == MechStatus.Defending || currentStatus == MechStatus.Idling)
		{
			if (collider.tag == enemyMechTag)
			{
				Transform tar = collider.transform;
				
				if (DefensiveTargets.Count == 0)
				{
					getDefensiveTargets(transform.position);
				}
				else
				{
					AdditionalDefensiveTarget (tar);
				}
				
			}
		}
		
	   
		
	}
	
	void OnCollisionEnter (Collision collision)
	{
		
		// Landing is detected only during transit and only after CheckForGroundCollision armed the
		// check.
		if (currentStatus == MechStatus.InTransit && canCheckForGround)
		{
			if (collision.collider.tag.Contains (enemyBuildingTag) || collision.collider.tag.Contains (enemyMechTag) || collision.collider.tag.Contains ("terraincollidable"))
			{
				canCheckForGround = false;
				
				hasTouchedDown = true;
			}
		}
		
		if (currentStatus == MechStatus.Attacking || currentStatus == MechStatus.SeekingTarget)
		{
			// Touching a death panel while attacking or seeking kills the unit outright.
			if (collision.collider.name.Contains ("death_panel"))
			{
				killMech ();
			}
			
			
		}
		
		
		if (currentStatus == MechStatus.Attacking || currentStatus == MechStatus.SeekingTarget)
		{
			 
			// Hit by an enemy weapon while targeting a building: it rescans, unless the building
			// is a ground defensive type, and getTarget may then choose a nearer mech.
			if (collision.collider.tag == enemyWeapon && currentTarget != null && currentTarget.tag == enemyBuildingTag)
			{
				
				if (currentTarget.GetComponent<_bld_defensive> ())
				{
					_bld_defensive defen = currentTarget.GetComponent<_bld_defensive> ();
					
					if (defen.getBldDefType() != DefensiveType.Ground)
					{
						getTarget (transform.position);   
					}
				}
				else
				{
					getTarget (transform.position);   
				}
				
				
			}
			
		}
		
		
		
		
	}
	
	/// <summary>
	/// The setter only stores the value; it runs none of the status side effects.
	/// </summary>
	public MechStatus MECHSTATUS
	{
		get {return currentStatus; }
		
		set {currentStatus = value;}
		
	}
	
	public void MechIsOnAwayMission ()
	{
		isOnAwayMission = true;
	}
	
	public void MechIsNotOnAwatMission ()
	{
		isOnAwayMission = false;
		
	}
	
	public Texture MechThumbnail
	{
		get {return thumbNail;}
		set {thumbNail = value;}
	}
	
	public Transform MECHBAY
	{
		get {return myMechbay;}
		set {myMechbay = value;}
		
	}
	
	public Transform getMechModel ()
	{
		return transform;
		
	}
	
	
	
	
	/// <summary>
	/// Puts the unit back at the spawn point with its default rotation, idling and no longer on an
	/// away mission.
	/// </summary>
	public void MechReturned ()
	{
		MECHSTATUS = MechStatus.Idling;
		
		myMechbay.GetComponent<_bld_Mechbay>().MechRetruned ();
		
		transform.rotation = Quaternion.Euler (defaultRotation);
		
		transform.position = myMechbay.GetComponent<_bld_Mechbay>().getSpawnPoint().position;
		
		MechIsNotOnAwatMission ();
		
	}
	
	public void killMech ()
	{
		// 100000 damage kills any unit with less health, for example 500 becomes -99500.
		deductHealth (100000);
		
		hasMechbay = false;
	}
	
	/// <summary>
	/// Lowers the side's offensive count directly, without checking or setting hasNottified.
	/// </summary>
	public void ExitOffensiveOperationNotification ()
	{
		switch (mechSide)
		{
		    case Side.Player:
		        abattleControl.DeductAwayMechCount ();
		        break;
		
		    case Side.AI:
		        abattleControl.GetComponent<_ai_behavior> ().DeductOffensiveMech ();
		        break;
		}
	}
	
	
	void setHomeBaseCoordinate ()
	{
		canReturnBase = true;
		
		// Within 40 units it snaps home, clears targets, idles and lets the mechbay launch again;
		// otherwise canReturnBase stays true.
		float disth = Vector3.Distance (transform.position, homePosition);
		
		animName = "moveforward";
		
		animation.Play (animName);
		
		currentSpeed = moveSpeed;
		
		if ( disth <= 40.0f)
		{
			
			DefensiveTargets = new List<Transform> ();
			
			canReturnBase = false;
			
			transform.position = homePosition;
			
			currentSpeed = standStillSpeed;
			
			transform.eulerAngles = defaultRotation;
			
			
			animName = "idle";
			
			animation.Play (animName);
			
			currentStatus = MechStatus.Idling;
			
			myMechbay.GetComponent<_bld_Mechbay>().CanThisBuildLaunch = true;
			
		}
		
	}
	
	void walkTobase ()
	{
		
		float disth = Vector3.Distance (transform.position, homePosition);
		
		
		// It re-aims only beyond 80 units, then moves along its facing in world space.
		if (disth > 80.0f)
		{
			transform.LookAt (homePosition);
		}
		
		transform.Translate (transform.forward * currentSpeed * Time.deltaTime, Space.World);
		
		
		
		if (! homeTimer.DoneTImeCounting ())
		{
			homeTimer.TickTock ();
		}
		
		
		// Arrival within 40 units or an expired home timer snaps the unit home; for example a unit
		// stuck 200 units away is placed there after the timer finishes.
		if (disth <= 40.0f || homeTimer.DoneTImeCounting ())
		{
			
			transform.position = homePosition;
			
			transform.eulerAngles = defaultRotation;
			
			currentStatus = MechStatus.Idling;
			
			currentSpeed = standStillSpeed;
			
			animName = "idle";
			
			animation.Play (animName);
			
			canReturnBase = false;
			
			DefensiveTargets = new List<Transform> ();
			
			myMechbay.GetComponent<_bld_Mechbay>().CanThisBuildLaunch = true;
			
			
			homeTimer.resetTimer ();
			
		}
		
	}
	
	void getDefensiveTargets (Vector3 apos)
	{
		
		// Rebuilds the list from enemy mechs within range, without duplicates, and targets the
		// nearest.
		Collider[] cols = Physics.OverlapSphere (transform.position, range);
		
		DefensiveTargets = new List<Transform> ();
		
		foreach (Collider col in cols)
		{
			if (col.tag == enemyMechTag)
			{
				if ( ! DefensiveTargets.Contains (col.transform))
					DefensiveTargets.Add (col.transform);
			}
			
		}
		
		float adist = 1000.0f;

		Transform ctrans = null;
		
		foreach (Transform t in DefensiveTargets)
		{
			float dist = Vector3.Distance (transform.position, t.position);
			
			if (dist < adist)
			{
				adist = dist;
				ctrans = t;
				
				// found target...assign for defensive operation
			}
			
		}

		// The mechbay is blocked from launching while this unit defends.
		myMechbay.GetComponent<_bld_Mechbay>().CanThisBuildLaunch = false;
		
		
		transform.LookAt (ctrans);
		 
		currentTarget = ctrans;
		
		currentStatus = MechStatus.Defending;
		
		currentSpeed = combatSpeed;
		
		setStrifeDirection ();
		
		
	}

	void AdditionalDefensiveTarget (Transform possibleTarget)
	{
		if (! DefensiveTargets.Contains (possibleTarget))
		{
			DefensiveTargets.Add (possibleTarget);
		}
		
	}
	
	void AssignNextDefensiveTarget ()
	{
		// The first entry not in transit becomes the target, else an in-transit entry clears it;
		// destroyed entries stay in the list and are skipped.
		foreach (Transform t in DefensiveTargets)
		{
			if (t != null)
			{
				_mech_behavior mech = t.GetComponent<_mech_behavior> ();
				
				if (mech.MECHSTATUS != MechStatus.InTransit)
				{
					currentTarget = t;
					break;
				}
				else
				{
					currentTarget = null;
				}
			}
		}
		
		if (currentTarget != null)
		{
			transform.LookAt (currentTarget.position);
			
		}
		else
		{
			setHomeBaseCoordinate ();
		}
	}
	
	public void CheckForGroundCollision ()
	{
		hasTouchedDown = false;
		
		canCheckForGround = true;
	}
	
	public bool IsMechOnGround ()
	{
		return hasTouchedDown;
	}
	
	
	
	/// <summary>
	/// Scans enemy buildings and mechs within range of aposition and keeps the nearest of each.
	/// </summary>
	public void getTarget (Vector3 aposition)
	{
		Collider[] cols = Physics.OverlapSphere (aposition, range);
		
		List<Transform> bitem = new List<Transform> ();
		List<Transform> mitem = new List<Transform> ();
		
		foreach (Collider col in cols)
		{
			if (col.collider.gameObject.tag == enemyBuildingTag)
			{
				bitem.Add (col.transform);
			}
			if (col.collider.gameObject.tag == enemyMechTag)
			{
				mitem.Add (col.transform);
			}
		}
		
		Transform mechTrans = null;
		Transform buildTrans = null;
		
		if (mitem.Count > 0)
		mechTrans = checkDistance (mitem);
		
		if (bitem.Count > 0)
		buildTrans = checkDistance (bitem);
		
		float mechDist = 0.0f;
		float buildDist = 0.0f;
		
		if (mechTrans != null)
		{
			mechDist = Vector3.Distance (transform.position, mechTrans.position);
		}
		
		if (buildTrans != null)
		{
			buildDist = Vector3.Distance (transform.position, buildTrans.position);
		}
		
		// The nearer one wins and ties go to the building, for example mech 40 and building 40
		// gives the building.
		if (mechTrans != null && buildTrans != null)
		{
			if (mechDist < buildDist) currentTarget = mechTrans;
			else currentTarget = buildTrans;
			
		}
		else if (mechTrans == null && buildTrans != null)
		{
			currentTarget = buildTrans;
			
		}
		else if (buildTrans == null && mechTrans != null)
		{
			currentTarget = mechTrans;
			
		}
		else if (buildTrans == null && mechTrans == null)
		{
			currentTarget = null;
		}
		
		if (currentTarget != null)
		{
			currentStatus = MechStatus.Attacking;
			
			setStrifeDirection ();
			
			currentSpeed = combatSpeed;
		}
		
		if (currentTarget == null)
		{
			currentStatus = MechStatus.SeekingTarget;
			
			setSeekingDirection ();
			
			
			
			noTargetCount ++;
		}
		
		
		// Two empty scans in a row since the last trip home send the unit home.
		if (noTargetCount == 2)
		{
			callTransportHome ();
		}
		
	}
	
	Transform checkDistance (List<Transform> alistTocheck)
	{
		// Strict less-than keeps the first of equal distances; anything 1000 or more away is never
		// chosen.
		float cdist = 1000.0f;
		
		Transform target = null;
		
		foreach (Transform t in alistTocheck)
		{
			
			float adist = Vector3.Distance (transform.position, t.position);
			
			if (adist < cdist)
			{
				cdist = adist;
				target = t;
			}
			
			
		}
		
		return target;

	}
	
}
