/*
 * Tags a newly spawned weapon by side, then adds one flight component chosen by its behaviour type
 * and initialises it with the weapon data, the side, and either a target position or a target
 * transform. The tag is set before the behaviour switch runs. Only the straight-flight component
 * is given the optional source model.
 */
using UnityEngine;

public class _assignWeaponBehavior {


	//behaviors
	public _assignWeaponBehavior(){}

	public void AssignWeaponBehavior(GameObject weapon, 
	                                 WeaponInfo aweapon, 
	                                 Transform target, 
	                                 Side aside,
	                                 Transform fromModel = null,
	                                 Vector3? targetPos = null){

		switch(aside)
		{
		case Side.Player:
			weapon.tag = "FriendlyWeapon";
			break;
		case Side.AI:
			weapon.tag = "AIWeapon";
			break;
		}

		// MultiShots and OneShotStraight get identical setup on the straight-flight component.
		// DamageOverTime and Tracking always aim at the transform and ignore targetPos.
		switch(aweapon.WeaponBeahavior)
		{
		case WeaponBehaviorType.DamageOverTime:
			weapon.AddComponent<_wep_damageovertime>();
			weapon.GetComponent<_wep_damageovertime>().InitWeapon(aweapon, target,aside);
			break;
		case WeaponBehaviorType.MultiShots:
			weapon.AddComponent<_wep_oneshot_straight>();

			// A non-null targetPos takes precedence over the transform. The else covers only the
			// next InitWeapon call, so the fromModel check below runs in both cases.
			if(targetPos != null)
			{

				weapon.GetComponent<_wep_oneshot_straight>().InitWeapon(aweapon, (Vector3)targetPos,aside);

			}else
			
			weapon.GetComponent<_wep_oneshot_straight>().InitWeapon(aweapon, target, aside);

			if(fromModel != null)
			{
				weapon.GetComponent<_wep_oneshot_straight>().FromModel = fromModel;
			}
			break;
		case WeaponBehaviorType.OneShotStraight:
			weapon.AddComponent<_wep_oneshot_straight>();


			if(targetPos != null)
			{

				weapon.GetComponent<_wep_oneshot_straight>().InitWeapon(aweapon, (Vector3)targetPos,aside);

			}else
			
			weapon.GetComponent<_wep_oneshot_straight>().InitWeapon(aweapon, target, aside);



			if(fromModel != null)
			{
				weapon.GetComponent<_wep_oneshot_straight>().FromModel = fromModel;
			}
			break;
		case WeaponBehaviorType.OneShot_curve:
			weapon.AddComponent<_wep_oneshot_curve>();




			if(targetPos != null)
			{

				weapon.GetComponent<_wep_oneshot_curve>().InitWeapon(aweapon, (Vector3)targetPos,aside);


			}else
			
			weapon.GetComponent<_wep_oneshot_curve>().InitWeapon(aweapon, target, aside);
			break;
		case WeaponBehaviorType.Tracking:
			weapon.AddComponent<_wep_tracking>();
			weapon.GetComponent<_wep_tracking>().InitWeapon(aweapon, target, aside);
			break;

		}

		}
}
