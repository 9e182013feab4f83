/*
 * Flies an arcing projectile in three phases driven from LateUpdate. It climbs straight up while a
 * timer runs, jumps to a point high above the midpoint between launch and target, then steers
 * toward the target every frame. A hit on anything not of its own side applies damage through the
 * base class. Running out of health spawns the impact effect and removes the projectile.
 */
using UnityEngine;

public class _wep_oneshot_curve : _wepbehavior {
	
	//private ------
	private Vector3 targetpos;
	private Vector3 startpos;
	private Vector3 center;
	private float launchingSpeed;//fixed
	private float expfxkilltime;
	private int wepdamage;
	private int health;

	private bool islaunching;
	private bool isreappearing;
	private bool istowardbase;
	private bool isexploded;

	private GameObject explosionmodel;
	private Transform targetModel;

	private float traveSpeed;
	private timer uptimer;
	private string enemytag = string.Empty;

	private string friendlyTag;
	private string ignoreweaponTag;
	private _battleCtrl_mk2 abattleControl;

	private Side myside;
	//initializers
	public _wep_oneshot_curve(){}
	//---
	public override void InitWeapon(WeaponInfo aweaponinfo,Vector3 targetPos,Side launchSide)
	{

		abattleControl = GameObject.FindGameObjectWithTag("ScnControl").GetComponent<_battleCtrl_mk2>();
		targetpos =targetPos;
		// The apex is the launch–target midpoint raised 400 units; launching from (0,0,0) at
		// (100,0,200) gives (50,400,100).
		center = (transform.position + targetpos)*0.5f;
		center.y += 400;//to add a curve

		launchingSpeed = 3.5f;
		wepdamage = aweaponinfo.WeaponDamage;
		explosionmodel = aweaponinfo.WeaponImpactModel;
		Destroy (gameObject,aweaponinfo.WeaponDestroyTime);
		//go to to above 100ft
		//fly towared the target

		//UI setter
		setCommonUI(aweaponinfo.WeaponDamage,launchSide);
		traveSpeed = aweaponinfo.WeaponTravelSpeed;
		health = aweaponinfo.WeaponProjectileHealth;
		islaunching = true;

		uptimer = new timer();
		uptimer.initTime(2);

		expfxkilltime = aweaponinfo.WeaponImpactModelKillTime;
		myside = launchSide;
		Destroy (gameObject,10);

	}

	private void setCommonUI(int damage, Side side){

		startpos = transform.position;

		// These tags drive collision filtering: OnCollisionEnter matches friendlyTag as a
		// substring and ignoreweaponTag exactly.
		switch(side)
		{
		case Side.Player:
			enemytag ="AI";
			gameObject.tag = "FriendlyAirWeapon";
			ignoreweaponTag = "AIWeapon";
			friendlyTag = "Friendly";
			break;
		case Side.AI:
			enemytag = "Friendly";
			gameObject.tag = "AIAirWeapon";
			ignoreweaponTag = "FriendlyWeapon";
			friendlyTag = "AI";
			break;
		}
	}



	/// <summary>
	/// Only Pause halts flight. The phase blocks run in order, so the frame that ends the climb
	/// also teleports to the apex and takes the first step toward the target.
	/// </summary>
	private void LateUpdate() {

		//globalcheck, to see if the game is not pause
		if(abattleControl.getGameStatus()== GameStatus.Pause)return;


		if(islaunching)
		{
			
			if(!uptimer.DoneTImeCounting()){
				uptimer.TickTock();
				// Rises 3.5 units per frame, not scaled by frame time, until uptimer finishes.
				transform.position +=Vector3.up * launchingSpeed;
			}else if(uptimer.DoneTImeCounting()){
				islaunching = false;
				istowardbase = false;
				isreappearing =true;
			}
		}

		if(isreappearing)
		{
			transform.position = center;
			transform.LookAt(targetpos);
			isreappearing = false;
			islaunching = false;
			istowardbase = true;


			// A player missile claims the tracking camera only when it is not already on, so a
			// later missile does not take it over.
			if(myside ==Side.Player && !abattleControl.isMissileCamOn())
				{
				abattleControl.SetMissileTrackingTarget(gameObject);
				abattleControl.setMissileTrackingPos (center);// set the pos of aircam equal to the pos of center
					abattleControl.TurnOnMissileTrackinCam();
				}

		}

		if(istowardbase)
		{
			transform.LookAt(targetpos);
			// Re-aims every frame, then moves 10 units along its facing plus 3 along its local up,
			// so the path bends as it closes in.
			transform.localPosition += transform.forward*10.0f;
			transform.localPosition +=transform.up*3;
		}
	}
	
	private void OnCollisionEnter (Collision collision) {
		
		GameObject whatHit = collision.collider.gameObject;
		if(isexploded || whatHit.name.Contains("EOW") ||whatHit.tag.Contains(friendlyTag )|| whatHit.tag == ignoreweaponTag||whatHit.name.Contains("death_panel"))return;
		ApplyDamage(whatHit, wepdamage, friendlyTag );
	}

	public override void DeductHealth(int damage){
		health -= damage;
		// The isexploded flag keeps further damage from spawning a second explosion.
		if(health <=0 && !isexploded)
		{

			KillThisWeapon();
		}
	}

	public override void KillThisWeapon(){

		GameObject explosion_fx = Instantiate(explosionmodel, transform.position, Quaternion.identity)as GameObject;

		bool playSound = true;

		// The sound plays only if the camera watches this weapon's own side, FX sound is enabled
		// and the effect prefab has an AudioSource.
		if(myside == Side.AI && abattleControl.getCamSide()!= Side.AI)
		{
			playSound = false;
		}


		if(myside == Side.Player && abattleControl.getCamSide()!= Side.Player)
		{
			playSound = false;
		}

		if(playSound && abattleControl.getDataManager().checkFXSoundSetting()&& explosion_fx.GetComponent<AudioSource>())
		{
			explosion_fx.GetComponent<AudioSource>().Play();
		}

		explosion_fx.AddComponent<autokill>();
		explosion_fx.GetComponent<autokill>().init (expfxkilltime);
		
		isexploded = true;
		Destroy(gameObject);
		}
}
