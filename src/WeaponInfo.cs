/*
 * Holds the tuning data for one weapon as a ScriptableObject asset: damage, range, cooldown,
 * projectile speed and health, models, sound, area of effect, beam look, multishot and
 * damage-over-time timing. Each property is a plain getter and setter over one public field, with
 * no checks or derived values, so setting the field and setting the property have the same effect.
 * _weaponLauncher reads it once at init for the shot count, shot interval, cooldown, FX model,
 * behavior and side-specific material path.
 */
using UnityEngine;

public class WeaponInfo : ScriptableObject {

	//Varaible Init
	public WeaponBehaviorType thisweaponbehavior; 
	public WeaponType thisweapontype;
	public string str_wepname;
	/// <summary>
	/// Resource path of the material for Player-side shots. _weaponLauncher loads it with
	/// Resources.Load and casts the result to Material, so a missing or non-material asset gives a
	/// null material.
	/// </summary>
	public string wepMatPath_b;
	/// <summary>
	/// Same as wepMatPath_b, but used for AI-side shots.
	/// </summary>
	public string wepMatPath_r;
	public int int_wepdamage;
	public int projectilehealth;
	public float flt_weprange;
	/// <summary>
	/// Pause after a full round. _weaponLauncher counts it down only after the last shot of the
	/// round has fired.
	/// </summary>
	public float flt_wepcooldowntime;
	public float flt_weapondestroytime;
	public float flt_weaponspeed;
	/// <summary>
	/// Prefab that _weaponLauncher instantiates for every shot. The launcher assigns
	/// shot.renderer.material directly, so the prefab needs a renderer.
	/// </summary>
	public GameObject gbj_wepmodel;
	public GameObject gbj_wepimpactmodel;
	public AudioClip snd_weaponsnd;
	public bool bol_isweaponaoe;
	public float flt_wep_aoe_radius;
	public float flt_wep_impactmodelkill_time;
	public Material mat_wep_beam_material;
	public float flt_wep_beam_time;
	public float flt_wep_beam_startwidth;
	public float flt_wep_beam_endwidth;
	public Color col_wep_beam_startingcolor;
	public Color col_wep_beam_endcolor;
	
	/// <summary>
	/// Delay between consecutive shots within one round. It sets the launcher's shot timer.
	/// </summary>
	public float flt_wep_multishot_timebetweenshot;
	/// <summary>
	/// Number of shots fired before a cooldown starts. _weaponLauncher treats 0 as 1, so an asset
	/// with this field left unset still fires single shots.
	/// </summary>
	public int int_wep_multishot_shotperround;
	
	public float flt_wep_damageovertime_timebetweendamage;
	
	
	
	//Special Handles
	public string WeaponPathBlue{
		get
		{
			return wepMatPath_b;
		}
		set
		{
			wepMatPath_b = value;
		}
	}
	
	public string WeaponPathRed{
		get
		{
			return wepMatPath_r;
		}
		set
		{
			wepMatPath_r = value;
		}
		
	}
	public float WeaponImpactModelKillTime{
		
		get
		{
			return flt_wep_impactmodelkill_time;
		}
		set
		{
			flt_wep_impactmodelkill_time = value;
		}
	}
	
	public float WeaponTravelSpeed
	{
		get
		{
			return flt_weaponspeed;
		}
		
		set
		{
			flt_weaponspeed = value;
		}
	}
		
	public int WeaponProjectileHealth
	{
		get
		{
			return projectilehealth;
		}
		set
		{
			projectilehealth = value;
		}
	}
		
	public WeaponBehaviorType WeaponBeahavior
	{
		get
		{
			return thisweaponbehavior;
		}
	
		set
		{
			thisweaponbehavior = value;
		}
	}
	
	public WeaponType WeaponType
	{
		get
		{
			return thisweapontype;
		}
		
		
		set
		{
			thisweapontype = value;
		}
		
	}
	
	public string WeaponName
	{
		get
		{
			return str_wepname;
		}
		set
		{
			
			str_wepname = value;
		}
	}
	
	public int WeaponDamage
	{
		get
		{
			return int_wepdamage;
		}
		
		set
		{
			int_wepdamage = value;
		}
	}
	
	public  float WeaponRange
	{
		get
		{
			return flt_weprange;
		} 
		set
		{
			flt_weprange = value;
		}
	}
		
	public float WeaponCoolDownTime
	{
		get
		{
			return flt_wepcooldowntime;
		}
		
		set
		{
			flt_wepcooldowntime =value;
		}
	}
		
	public float WeaponDestroyTime
	{
		get
		{
			return flt_weapondestroytime;
		}
		set{
			flt_weapondestroytime=value;
		}
	}
		
	public GameObject WeaponFXModel
	{
		get
		{
			return gbj_wepmodel;
		}
		
		set
		{
			gbj_wepmodel = value;
		}
		
	}
	
	public GameObject WeaponImpactModel
	{
		get
		{
			return gbj_wepimpactmodel;
		}
		set
		{
			gbj_wepimpactmodel = value;
		}
	}
	
	public AudioClip WeaponSound
	{
		get
		{
			return snd_weaponsnd;
		}
		set
		{
			snd_weaponsnd = value;		
		}
		
	}
	
	public bool WeaponIsAOE
	{
		get
		{
			return bol_isweaponaoe;
		}
		set{
			bol_isweaponaoe = value;
		}
	}
	
	public Material WeaponBeamMaterial
	{
		get
		{
			return mat_wep_beam_material;
		}
		set
		{
				
			mat_wep_beam_material = value;
				
		}
	}
	
	public float WeaponBeamExistingTime
	{
		get
		{
			return flt_wep_beam_time;
		}
		set
		{
				
			flt_wep_beam_time = value;
				
		}
		
	}
	
	public float WeaponBeamStartingWidth
	{
		get
		{
			return flt_wep_beam_startwidth;
		}
		set
		{
				
			flt_wep_beam_startwidth = value;
				
		}
		
	}
	
	public float WeaponBeamEndWidth
	{
		get
		{
			return flt_wep_beam_endwidth;
		}set
		{
				
			flt_wep_beam_endwidth = value;
				
		}
		
	}
	
	public Color WeaponBeamStartingColor
	{
		get
		{
			return col_wep_beam_startingcolor;
		}set
		{
				
			col_wep_beam_startingcolor = value;
				
		}
		
	}
	
		
	public Color WeaponBeamEndColor
	{
		get
		{
			return col_wep_beam_endcolor;
		}set
		{
				
			col_wep_beam_endcolor = value;
				
		}
			
	}
	
	
	public float Weapon_MultiShot_TimeBetweenShot
	{
		get
		{
			return flt_wep_multishot_timebetweenshot;
		}set
		{
				
			flt_wep_multishot_timebetweenshot = value;
				
		}
	}
	
	public int Weapon_MultiShot_ShotPerRound
	{
		get
		{
			return int_wep_multishot_shotperround;
		}set
		{
				
			int_wep_multishot_shotperround = value;
				
		}
		
	}
	
	public float Weapon_DamageOverTime_TimeBetweenDamage
	{
		get
		{
			return flt_wep_damageovertime_timebetweendamage;
		}set
		{
				
			flt_wep_damageovertime_timebetweendamage = value;
				
		}
	}
	
	public float WeaponAOERadius
	{
		get
		{
			return flt_wep_aoe_radius;
		}set{
			flt_wep_aoe_radius = value;
		}
	}
	
	
}
