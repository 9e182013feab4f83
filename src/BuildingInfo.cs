/*
 * Defines a ScriptableObject asset that stores the setup of one building: name, description,
 * costs, health, build time, two model transforms, energy and resource increments and cap
 * increments, attack cooldown, detection radius, thumbnail and weapon. Every property is a plain
 * pass-through to its backing field, with no validation or side effects. Values set from code land
 * directly in the serialized fields.
 */
using UnityEngine;

public class BuildingInfo:ScriptableObject {

	/// <summary>
	/// The backing fields are public so Unity serializes them, and HideInInspector keeps them out
	/// of the default Inspector. The three type fields below lack the attribute, so only they show
	/// there.
	/// </summary>
	[HideInInspector]
	public string str_bldName;
	[HideInInspector]
	public string str_bldDescription;
	[HideInInspector]
	public int int_bldcost;
	[HideInInspector]
	public int int_bldhealth;
	[HideInInspector]
	public Transform trn_bldModel_b;
	[HideInInspector]
	public Transform trn_bldModel_r;
	[HideInInspector]
	public float flt_bldbuildTime;
	/// <summary>
	/// BuildingtypeList is the enum that assignbuildingBehavior switches on to pick a behavior
	/// component. That method takes the value as a separate argument and does not read this field.
	/// </summary>
	public BuildingtypeList abuildingtype;
	public DefensiveType blddefensivetype;
	[HideInInspector]
	public int int_bldEnergyCost;
	[HideInInspector]
	public int int_energyIncrement;
	[HideInInspector]
	public int int_resourcesIncrement;
	[HideInInspector]
	public int int_EnergyCapIncrement;
	[HideInInspector]
	public int int_ResourcesCapIncrement;
	[HideInInspector]
	public float flt_bldattackCoodDown;
	[HideInInspector]
	public float flt_bldDetectionRadius;
	[HideInInspector]
	public Texture thb_bldthumbnail;
	/// <summary>
	/// Weapon settings for the building. The same WeaponInfo type feeds _wep_tracking.InitWeapon,
	/// which reads damage, travel speed, impact model and projectile health from it.
	/// </summary>
	[HideInInspector]
	public WeaponInfo wep_weapon;

	public Battle_BuildingTypeList battleBld_type;

	public DefensiveType BuildingDefensiveType{
		get{
			return this.blddefensivetype;
		}
		set{
			this.blddefensivetype = value;
		}
	}

	public Texture BuildingThumbnail{
		get{
			return this.thb_bldthumbnail;
		}
		set{
			this.thb_bldthumbnail = value;
		}
	}

	public Battle_BuildingTypeList BattleBuildingType{
		get{
			return this.battleBld_type;
		}
		set{
			this.battleBld_type = value;
		}
	}

	public BuildingtypeList BuildingType{
		get{
			return this.abuildingtype;
		}
		set{
			this.abuildingtype = value;
		}
	}

	public WeaponInfo BuildingWeapon{
		get{
			return this.wep_weapon;
		}
		set{
			this.wep_weapon = value;
		}
	}

	public float BuildingbuildTime{
		get{
			return this.flt_bldbuildTime;
		}
		set{
			this.flt_bldbuildTime = value;
		}
	}

	public string BuildingName{
		get{
			return this.str_bldName;
		}
		set{
			this.str_bldName = value;
		}
	}

	public string BuildingDescription{
		get{
			return this.str_bldDescription;
		}
		set{
			this.str_bldDescription = value;
		}
	}

	public int BuildingCost{
		get{
			return this.int_bldcost;
		}
		set{
			this.int_bldcost = value;
		}
	}

	public int BuildingHealth{
		get{
			return this.int_bldhealth;
		}
		set{
			this.int_bldhealth = value;
		}
	}

	public Transform BuildingModel_Blue{
		get{
			return this.trn_bldModel_b;
		}
		set{
			this.trn_bldModel_b = value;
		}
	}
	public Transform BuildingModel_Red{
		get{
			return this.trn_bldModel_r;
		}
		set{
			this.trn_bldModel_r = value;
		}
	}
	

	public int BuildingEnergyCost{
		get{
			return this.int_bldEnergyCost;
		}
		set{
			this.int_bldEnergyCost = value;
		}
	}

	public int BuildingEnergyIncrement{
		get{
			return this.int_energyIncrement;
		}
		set{
			this.int_energyIncrement = value;
		}
	}

	public int BuildingResourcesIncrement{
		get{
			return this.int_resourcesIncrement;
		}
		set{
			this.int_resourcesIncrement = value;
		}
	}

	/// <summary>
	/// ResourceCap reads int_ResourcesCapIncrement and EnergyCap below reads
	/// int_EnergyCapIncrement. Keep this pairing aligned when renaming fields.
	/// </summary>
	public int BuildingResourceCapIncrement{
		get{
			return this.int_ResourcesCapIncrement;
		}
		set{
			this.int_ResourcesCapIncrement = value;
		}
	}

	public int BuildingEnergyCapIncrement{
		get{
			return this.int_EnergyCapIncrement;
		}
		set{
			this.int_EnergyCapIncrement = value;
		}
	}

	public float BuildingAttackCoolDownTime{
		get{
			return this.flt_bldattackCoodDown;
		}
		set{
			this.flt_bldattackCoodDown = value;
		}
	}

	public float BuildingDetectionRadius{
		get{
			return this.flt_bldDetectionRadius;
		}
		set{
			this.flt_bldDetectionRadius = value;
		}
	}

}
