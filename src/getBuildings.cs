/*
 * Gives the AI the buildings of one category by loading every asset under the Resources path
 * Units/Building and filtering on BattleBuildingType. Each public getter reloads the whole folder
 * and returns a new list. That list is empty when no building has the category.
 */
using UnityEngine;
using System.Collections.Generic;

public class getBuildings {

	//readi from the prebuilt directory in Unity
	public getBuildings(){

	}
	
	private List<BuildingInfo> loadAllBuildings()
	{
		Object[] allBuildings;
		// Resources.LoadAll only finds assets inside a Resources folder, at this relative path.
		allBuildings = Resources.LoadAll ("Units/Building");
		
		List<BuildingInfo> aList = new List<BuildingInfo>();
		for (int i=0; i< allBuildings.Length; i++) {
			// The as cast turns loaded objects that are not BuildingInfo into null entries instead
			// of raising a cast error.
			aList.Add(allBuildings[i] as BuildingInfo);
			}
		
		return aList;
	}

	public List<BuildingInfo> getOffensiveList(){
		List<BuildingInfo> allBuildings = loadAllBuildings();
		List<BuildingInfo> ReturningList = new List<BuildingInfo>();

		// Matching is exact on the enum, so each building lands in at most one category list.
		foreach(BuildingInfo aBuilding in allBuildings)
		{
			if(aBuilding.BattleBuildingType == Battle_BuildingTypeList.Offensive)
			{
				ReturningList.Add(aBuilding);
			}
		}

		return ReturningList;
	}
	
	public List<BuildingInfo> getDefensiveList(){
		List<BuildingInfo> allBuildings = loadAllBuildings();
		List<BuildingInfo> ReturningList = new List<BuildingInfo>();
		
		foreach(BuildingInfo aBuilding in allBuildings)
		{
			if(aBuilding.BattleBuildingType == Battle_BuildingTypeList.Defensive)
			{
				ReturningList.Add(aBuilding);
			}
		}
		
		return ReturningList;
	}
	
	public List<BuildingInfo> getGenerator(){
		List<BuildingInfo> allBuildings = loadAllBuildings();
		List<BuildingInfo> ReturningList = new List<BuildingInfo>();
		
		foreach(BuildingInfo aBuilding in allBuildings)
		{
			if(aBuilding.BattleBuildingType == Battle_BuildingTypeList.Generator)
			{
				ReturningList.Add(aBuilding);
			}
		}
		
		return ReturningList;
	}
	
	public List<BuildingInfo> getStorage(){
		List<BuildingInfo> allBuildings = loadAllBuildings();
		List<BuildingInfo> ReturningList = new List<BuildingInfo>();
		
		foreach(BuildingInfo aBuilding in allBuildings)
		{
			if(aBuilding.BattleBuildingType == Battle_BuildingTypeList.Storage)
			{
				ReturningList.Add(aBuilding);
			}
		}
		
		return ReturningList;
	}

}
