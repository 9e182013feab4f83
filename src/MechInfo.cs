/*
 * Defines a ScriptableObject asset for one mech type: three model prefabs, name and description,
 * weapon hardpoint names next to weapon infos, build and unlock costs, health, build time,
 * movement speed, thumbnail and type. All fields are public and visible in the Inspector. Every
 * property simply reads or writes its field.
 */
using UnityEngine;
using System.Collections.Generic;

public class MechInfo:ScriptableObject{
	
	/// <summary>
	/// These are three independent model references. MechModelLowRes_Red reads mechmodel_low_r, not
	/// mechmodel_low.
	/// </summary>
	public GameObject mechmodel_low;
	public GameObject mechmodel_low_r;

	public GameObject mechmodel_high;
	public string str_mechname;
	public string str_mechdescription;
	/// <summary>
	/// Hardpoint names and weapons are two separate lists. This class does not check that they have
	/// the same count or that entries line up by index.
	/// </summary>
	public List<string> mechweaponhpname;
	public List<WeaponInfo> mechweapon;
	public int int_mechcost;
	/// <summary>
	/// Unlock cost is stored apart from int_mechcost, so the two prices can differ.
	/// </summary>
	public int int_mechunlockcost;
	public int int_mechhealth;
	public float flt_mechbuildingtime;
	public float flt_mechmovementspeed;
	public Texture texture_mechthumbnail;
	public MechTypeList mechtype;

	
	public MechTypeList MechType{
		get{
			return this.mechtype;
		}
		set{
			this.mechtype = value;
		}
	}
	
	public GameObject MechModelLowRes{
		get{
			return this.mechmodel_low;
		}
		set{
			this.mechmodel_low = value;
		}
	}
	
	public GameObject MechModelLowRes_Red{
		get{
			return this.mechmodel_low_r;
		}
		set{
			this.mechmodel_low_r = value;
		}
	}

	public GameObject MechModelHighRes{
		get{
			return this.mechmodel_high;
		}
		set{
			this.mechmodel_high = value;
		}
	}
	
	public string MechName{
		get{
			return this.str_mechname;
		}
		set{
			this.str_mechname = value;
		}
	}
	
	public string MechDescription{
		get{
			return this.str_mechdescription;
		}
		set{
			this.str_mechdescription = value;
		}
	}
	
	public List<string> MechHPName{
		get{
			return this.mechweaponhpname;
		}
		set{
			this.mechweaponhpname = value;
		}
	}
	public List<WeaponInfo> MechWeapons{
		get{
			return this.mechweapon;
		}
		set{
			this.mechweapon = value;
		}
	}
	
	public int MechCost{
		get{
			return this.int_mechcost;
		}
		set{
			this.int_mechcost = value;
		}
	}
	
	public int MechUnlockCost{
		get{
			return this.int_mechunlockcost;
		}
		set{
			this.int_mechunlockcost = value;
		}
	}
	
	public float MechBuildingTime{
		get{
			return this.flt_mechbuildingtime;
		}
		set{
			this.flt_mechbuildingtime = value;
		}
	}
	
	public float MechMovementSpeed{
		get{
			return this.flt_mechmovementspeed;
		}
		set{
			this.flt_mechmovementspeed = value;
		}
	} 

	public Texture MechThumbnail{
		get{
			return this.texture_mechthumbnail;
		}
		set{
			this.texture_mechthumbnail = value;
		}
	}

	public int MechHealth{
		get{
			return this.int_mechhealth;
		}
		set{
			this.int_mechhealth = value;
		}
	}
}
