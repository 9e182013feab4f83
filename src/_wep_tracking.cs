/*
 * Drives a homing projectile. InitWeapon copies stats from a WeaponInfo and records the target and
 * side, and FixedUpdate steers toward the target each physics step. A collision or lethal damage
 * ends in KillThisWeapon, which spawns the impact model and sets canmove false to stop movement
 * and further hits.
 */
using UnityEngine;

public class _wep_tracking : _wepbehavior{

	private int wepdamage;
	private int health;

	private float speed;
	private float impactkilltime;

	private Transform weptarget;

	private bool canmove;
	private bool hastarget;

	private Transform expModel;

	private _battleCtrl_mk2 acontrol;

	private string friendlytag;

	private Side mySide;
	// Use this for initialization
	public override void InitWeapon(WeaponInfo aweaponinfo, Transform targetModel, Side launchSide){
		acontrol = GameObject.FindGameObjectWithTag("ScnControl").GetComponent<_battleCtrl_mk2>();

		weptarget = targetModel;
		wepdamage = aweaponinfo.WeaponDamage;
		canmove = true;
		speed = aweaponinfo.WeaponTravelSpeed;
		impactkilltime = aweaponinfo.WeaponImpactModelKillTime;
		expModel = aweaponinfo.WeaponImpactModel.transform;
		health = aweaponinfo.WeaponProjectileHealth;
		if(weptarget != null){
			hastarget = true;
		}
		if(launchSide == Side.Player){
			friendlytag = "Friendly";
		}else if(launchSide == Side.AI){
			friendlytag = "AI";
		}
		// Sets a fixed three-second lifetime. Expiring this way skips KillThisWeapon, so no impact
		// model appears.
		Destroy(this.gameObject,3);
		mySide = launchSide;
	}

	void FixedUpdate(){
		if(!canmove || acontrol.getGameStatus() == GameStatus.Pause){
			return;
		}
		// A destroyed target compares equal to null in Unity, so losing the target detonates the
		// projectile in place.
		if(this.weptarget == null){
			hastarget = false;
		}
		if(!hastarget){
			KillThisWeapon();
		}else{
			this.transform.LookAt(weptarget.position);

			// Moves speed units per second along the facing direction. Inside FixedUpdate,
			// Time.deltaTime gives the fixed timestep.
			this.transform.Translate(this.transform.forward * Time.deltaTime * speed,Space.World);		
		}
	}

	void OnCollisionEnter(Collision collision){
		GameObject hitobj = collision.gameObject;
		// The tag test is a substring match, so any tag containing the launching side's tag counts
		// as friendly and is ignored.
		if(!canmove || hitobj.tag.Contains(friendlytag) || hitobj.name.Contains("EOW") || hitobj.name.Contains("death_panel")){
			return;
		}
		this.ApplyDamage(hitobj,wepdamage,friendlytag);
	}

	public override int getDamage(){
		return wepdamage;
	}

	public override void DeductHealth(int damage){
		health -= damage;
		if(health <= 0 && canmove){
			KillThisWeapon();

		}
	}

	public override void KillThisWeapon(){
		GameObject expobj = Instantiate(expModel.gameObject,this.transform.position,Quaternion.identity)as GameObject;
		bool playsound = true;
		// Sound plays only when the camera shows the projectile's own side. For example, a Player
		// missile with the camera on AI explodes silently.
		if(mySide == Side.AI && acontrol.getCamSide() != Side.AI){
			playsound = false;
		}
		if(mySide == Side.Player && acontrol.getCamSide() !=Side.Player){
			playsound = false;
		}
		if(playsound && acontrol.getDataManager().checkFXSoundSetting() && expobj.GetComponent<AudioSource>()){
			expobj.GetComponent<AudioSource>().Play();
		}
		expobj.AddComponent<autokill>();
		expobj.GetComponent<autokill>().init(impactkilltime);
		canmove = false;
		Destroy(this.gameObject);
	}
}
