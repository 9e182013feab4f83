/*
 * Attaches the behavior component that matches a building type to a newly placed building object,
 * then initializes it with the building info, side and data manager.
 */
using UnityEngine;

public class assignbuildingBehavior{
	
	public void assignBehaivor(BuildingInfo bldinfo,BuildingtypeList abldType,GameObject newbld,Side aside,dataManager amanager){
		// Switches on the abldType argument, not bldinfo.BuildingType, so the caller decides which
		// value applies. A value with no case leaves the object without any added behavior
		// component.
		switch(abldType){
		
		case BuildingtypeList.Offensive:
			// AddComponent comes first so that the following GetComponent finds the new component
			// before init is called on it.
			newbld.gameObject.AddComponent<_bld_offensive>();
			newbld.gameObject.GetComponent<_bld_offensive>().init(bldinfo,aside,amanager);
			break;
			
		case BuildingtypeList.Defensive:
			newbld.gameObject.AddComponent<_bld_defensive>();
			newbld.GetComponent<_bld_defensive>().init(bldinfo,aside,amanager);
			break;
			
		case BuildingtypeList.EnergyCap:
			newbld.gameObject.AddComponent<_bld_E_Cap>();
			newbld.GetComponent<_bld_E_Cap>().init(bldinfo,aside,amanager);
			break;
			
		case BuildingtypeList.EnergyIncrease:
			newbld.gameObject.AddComponent<_bld_E_Amount>();
			newbld.GetComponent<_bld_E_Amount>().init(bldinfo,aside,amanager);
			break;
			
		case BuildingtypeList.ResourceCap:
			newbld.gameObject.AddComponent<_bld_M_Cap>();
			newbld.GetComponent<_bld_M_Cap>().init(bldinfo,aside,amanager);
			break;
		case BuildingtypeList.ResourceIncrese:
			newbld.gameObject.AddComponent<_bld_M_Amount>();
			newbld.GetComponent<_bld_M_Amount>().init(bldinfo,aside,amanager);
			break;
		case BuildingtypeList.Spawnable:
			newbld.gameObject.AddComponent<_bld_Mechbay>();
			newbld.GetComponent<_bld_Mechbay>().init(bldinfo,aside,amanager);
			break;
		case BuildingtypeList.Special:
			newbld.gameObject.AddComponent<bld_Special>();
			newbld.GetComponent<bld_Special>().init(bldinfo,aside,amanager);
			break;
		}
	}
}
