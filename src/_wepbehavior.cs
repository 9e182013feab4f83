/*
 * Base component for weapons. It provides empty virtual InitWeapon overloads and damage, health
 * and kill hooks for subclasses to override. Its shared ApplyDamage routes a hit to whatever
 * target components the struck object carries.
 */
using UnityEngine;

public class _wepbehavior : MonoBehaviour {

	public virtual void InitWeapon(int damage,Vector3 targetPos,Side side,float wepSpeed,Transform impactModel,float impactmodelkilltime){

	}

	public virtual void InitWeapon(int damage,Transform target,Side side,float wepSpeed,Transform impactModel,float impactmodelkilltime){

	}

	public virtual void InitWeapon(WeaponInfo aweaponinfo, Transform targetModel, Side launchSide){

	}

	public virtual void InitWeapon(WeaponInfo aweaponinfo, Vector3 targetPos, Side launchSide){
		
	}
	
	public virtual int getDamage(){
		return 0;
	}

	public virtual Transform FromModel{
		get{
			return null;
		}
		set{
			
		}
	}

	/// <summary>
	/// Every matching component on the struck object receives the damage, and a ConYardBehavior is
	/// destroyed outright whatever the damage. KillThisWeapon runs last in every case, but it
	/// removes the projectile only if the subclass overrides it.
	/// </summary>
	public void ApplyDamage(GameObject hitobject,int damage,string friendlyTag){
		if(hitobject.GetComponent<_bldBehavior>()){
			_bldBehavior ahit = hitobject.GetComponent<_bldBehavior>();
			ahit.ApplyDamage(damage);
		}
		if(hitobject.GetComponent<_mech_behavior>()){
			_mech_behavior ahit = hitobject.GetComponent<_mech_behavior>();
			ahit.ApplyDamage(damage);
		}
		if(hitobject.GetComponent<_transportbehavior>()){
			_transportbehavior ahit = hitobject.GetComponent<_transportbehavior>();
			ahit.ApplyDamage(damage);
		}

		if(hitobject.GetComponent<ConYardBehavior>()){
			ConYardBehavior ahit = hitobject.GetComponent<ConYardBehavior>();
			ahit.killBuilding();
		}
		if( hitobject.tag.Contains("AirWeapon")){
			_wepbehavior ahit = hitobject.GetComponent<_wepbehavior>();
			ahit.DeductHealth(damage);
		}
		KillThisWeapon();
	}

	public virtual void DeductHealth(int damage){

	}

	public virtual void KillThisWeapon(){
		
	}
}
