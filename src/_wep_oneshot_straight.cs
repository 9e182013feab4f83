/*
 * Moves a projectile in a straight line toward a fixed point at its travel speed. A hit on
 * anything not of its own side applies damage through the base class. When health runs out it
 * spawns the impact effect, optionally plays its sound, and destroys itself. canMove works as the
 * alive flag for both movement and collision handling.
 */
using UnityEngine;

public class _wep_oneshot_straight : _wepbehavior {
	private string enemytag;
	
	//private ------
	
	private Vector3 tpos;
	private Vector3 impactPosition;
	private bool canMove;
	
	private float travelSpeed;
	
	private int wepdamage;
	private int wephealth;
	
	private float impModelkillTime;
	
	Transform wepimpactModel;
	Transform frommodel;
	
	string friendlytag;

	private _battleCtrl_mk2 acontrl;

	private Side mySide;
	//initializers
	public _wep_oneshot_straight(){}
	//---
	public override void InitWeapon(WeaponInfo aweaponinfo,Vector3 targetPos, Side launchSide){
		// Caps the lifetime: the object is removed after three seconds even if it never hits
		// anything.
		Destroy (gameObject,3);
		acontrl = GameObject.FindGameObjectWithTag("ScnControl").GetComponent<_battleCtrl_mk2>();
		wepimpactModel = aweaponinfo.WeaponImpactModel.transform;
		wepdamage = aweaponinfo.WeaponDamage;
		tpos = targetPos;
		// Facing is set only here; LateUpdate never re-aims, so a moving target is not followed.
		transform.LookAt (tpos);
		wepimpactModel = aweaponinfo.WeaponImpactModel.transform;
		setCommonPara(aweaponinfo.WeaponDamage, launchSide);
		impModelkillTime = aweaponinfo.WeaponImpactModelKillTime;
		travelSpeed = aweaponinfo.WeaponTravelSpeed;
		wephealth = aweaponinfo.WeaponProjectileHealth;
		
		canMove = true;
		mySide = launchSide;
	}
	
	
	private void setCommonPara (int damage, Side aside)
	{
		canMove =true;
		wepdamage= damage;
		
		// A side other than AI or Player leaves both tags unset.
		if(aside == Side.AI)//based on side value, this affects the wepbehavior class script
		{
			enemytag ="Friendly";
			friendlytag = "AI";
		}
		
		if(aside == Side.Player)
		{
			enemytag ="AI";
			friendlytag = "Friendly";
		}
	}
	
	
	private void LateUpdate() {
		if(!canMove)return;

		//globalcheck, to see if the game is not pause
		if(acontrl.getGameStatus()== GameStatus.Pause)return;

		
		// Speed is per second: with travelSpeed 50 and a 0.02 s frame the projectile advances 1
		// unit that frame.
		transform.Translate(transform.forward*travelSpeed*Time.deltaTime, Space.World);
	}
	
	private void OnCollisionEnter (Collision collision) {
		
		if(!canMove)return;
		
		GameObject whatHit = collision.collider.gameObject;
		// Own-side objects are skipped by substring match on the tag, as are objects whose names
		// contain either listed marker.
		if(whatHit.tag.Contains(friendlytag) || whatHit.name.Contains("EOW")|| whatHit.name.Contains("death_panel"))return;		
		
		ApplyDamage(whatHit, wepdamage, friendlytag );
		
		
	}
	
	public override int getDamage(){
		
		return wepdamage;
	}
	
	public override void DeductHealth(int damage){
		wephealth -= damage;
		if(wephealth <=0)
		{
			
			KillThisWeapon();
		}
	}
	
	public override void KillThisWeapon(){
		
		//death deploy
		///spawn an explosion


		Transform explosion_fx = Instantiate(wepimpactModel, transform.position, Quaternion.identity)as Transform;

		bool playSound = true;
		
		if(mySide == Side.AI && acontrl.getCamSide()!= Side.AI)
		{
			playSound = false;
		}
		
		
		if(mySide == Side.Player && acontrl.getCamSide()!= Side.Player)
		{
			playSound = false;
		}
		
		if(playSound && acontrl.getDataManager().checkFXSoundSetting()&& explosion_fx.GetComponent<AudioSource>())
		{
			explosion_fx.GetComponent<AudioSource>().Play();
		}

		

		explosion_fx.gameObject.AddComponent<autokill>();
		explosion_fx.gameObject.GetComponent<autokill>().init (impModelkillTime);
		// Clearing canMove stops movement and collision handling until the deferred Destroy takes
		// effect.
		canMove = false;
		Destroy (gameObject);	
	}
	
	public override Transform FromModel{
		get{return frommodel;}
		set{frommodel = value;}
	}
}
