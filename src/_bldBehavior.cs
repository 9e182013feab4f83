/*
 * Base class for building behaviours. It supplies virtual hooks that subclasses override and
 * shared helpers for health and destruction. By default `init`, `LaunchWeapon` and `ApplyDamage`
 * do nothing, `BuildingType` reports Defensive and the weapon type reports DamageOverTime.
 * `killBuilding` spawns the large explosion, optionally plays its sound and destroys the building
 * object.
 */
using UnityEngine;

public class _bldBehavior : MonoBehaviour {
	
	public virtual void init(BuildingInfo abldinfo , Side aside , dataManager amanager)
	{
		
	}
	
	public virtual BuildingtypeList BuildingType()
	{
		return BuildingtypeList.Defensive;
	}
	
	public virtual WeaponBehaviorType getWeaponbeaviorType()
	{
		 return WeaponBehaviorType.DamageOverTime;
	}
	
	
	/// <summary>
	/// health is a value parameter, so the subtraction changes only the local copy; the method
	/// reports only whether the result is at or below zero, e.g. 10 and 10 give true.
	/// </summary>
	protected bool subtractHealth(int health, int subtractamount)
	{
		bool isDead = false;
		health = health - subtractamount;
		if (health <= 0) {
			
			isDead = true;
			
		}
		
		return isDead;
	}
	
	public virtual void LaunchWeapon()
	{
		
	}
	
	
	public void killBuilding (bool playFX , bool datamangerPermission)
	{
		GameObject bldExp = Instantiate (Resources.Load("ArtAsset/FX/exp_large"),transform.position,Quaternion.identity)as GameObject;
		// The explosion's sound plays only when playFX is true, the effect has an AudioSource and
		// the data manager's permission flag is true.
		if(playFX == true && bldExp.GetComponent<AudioSource>())
		{
			if(datamangerPermission == true)
			{
			bldExp.GetComponent<AudioSource>().Play();
			}
		}
		bldExp.AddComponent<autokill>();
		bldExp.GetComponent<autokill>().init(1.5f);
		Destroy(gameObject);
		
	}

	/// <summary>
	/// Writes the new health back through ref: 30 health and 40 damage leave -10 and return true.
	/// </summary>
	public bool Deducthealth(ref int bldHealth , int damage)
	{
		bool isDead = false;
		bldHealth = bldHealth - damage;
		if (bldHealth <= 0) {
			isDead = true;	
		}
		return isDead;
	}
	
	/// <summary>
	/// Buildings that do not override this ignore all damage.
	/// </summary>
	public virtual void ApplyDamage(int damage)
	{
		
	}

}
