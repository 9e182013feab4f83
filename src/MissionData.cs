/*
 * Defines a ScriptableObject asset for one mission: name, ID, description, starting resources and
 * energy for both sides, time limit, resources goal, reward, difficulty, command center count and
 * the MapInfo it is played on. The get* methods forward to the referenced MapInfo, so callers
 * reach map data through the mission without holding the map themselves.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionData:ScriptableObject{
	public string str_missionDescription;
	
	public string str_missionName;
	
	public int int_missionID;
	
	public int int_playerStartingResources;
	
	public int int_playerStartingEnergy;
	
	public int int_enemyStartingResources;
	
	public int int_enemyStartingEnergy;

	public float flt_missionTimeLimit;
	public int int_missionResourcesGoal;

	public MapInfo mfo_missionmap;
	/// <summary>
	/// This is a public field also exposed through CommandCenterCount. Both names refer to the same
	/// stored value.
	/// </summary>
	public int PlayerCommandeCenterCount;

	public MissionDifficulty adifficulity;
	public int int_missionreward;

	public MissionDifficulty LevelDifficulity{
		get{
			return adifficulity;
		}
		set{
			adifficulity = value;
		}
	}

	/// <summary>
	/// Returns the map's mesh GameObject, not the MapInfo; use MissionMap to get the asset. Like
	/// every get* method below, it dereferences mfo_missionmap, so with no map assigned it throws
	/// NullReferenceException.
	/// </summary>
	public GameObject getMissionMap(){
		return mfo_missionmap.MapMesh;
	}

	/// <summary>
	/// Returns the map's list object itself, so changes made through it alter the MapInfo asset's
	/// list.
	/// </summary>
	public List<BuildingInfo> getFriendlyBuildings(){
		return mfo_missionmap.FriendlyBuildings;
	}

	public List<Vector3> getFriendlyBuildingPos(){
		return mfo_missionmap.FriendBuildingsPos;
	}

	public List<BuildingInfo> getAIBuildings(){
		return mfo_missionmap.AIBuildings;
	}
	public List<Vector3> getAIBuildingPos(){
		return mfo_missionmap.AIBuildingPos;
	} 

	public List<Vector3> getFriendlyBuilablePos(){
		return mfo_missionmap.FriendlyBuildablePos;
	}

	public List<Vector3> getAIBuildablePos(){
		return this.mfo_missionmap.AIBuildablePos;
	}

	public List<Vector3> getFriendlyDeployablePos(){
		return this.mfo_missionmap.FriendlyDeployablePos;
	}
	public List<Vector3> getAIDeployablePos(){
		return this.mfo_missionmap.AIDeployablePos;
	}

	public int CommandCenterCount{
		get{
			return PlayerCommandeCenterCount;
		}
		set{
			PlayerCommandeCenterCount = value;
		}
	}
	
	/// <summary>
	/// Unlike the get* methods, this property does not dereference the map. It returns null without
	/// throwing when no map is assigned.
	/// </summary>
	public MapInfo MissionMap{
		get{
			return mfo_missionmap;
		}
		set{
			mfo_missionmap = value;
		}
	}

	public string MissionName{
		get{
			return str_missionName;
		}
		set{
			str_missionName = value;
		}
	}
	
	public int MissionID{
		get{
			return int_missionID;
		}
		set{
			int_missionID = value;
		}
	}
	
	public string MissionDescription{
		get{
			return str_missionDescription;
		}
		set{
			str_missionDescription = value;
		}
	}
	
	public int PlayerStartingResources{
		get{
			return int_playerStartingResources;
		}
		set{
			int_playerStartingResources = value;
		}
	}
	
	public int PlayerStartingEnergy{
		get{
			return int_playerStartingEnergy;
		}
		set{
			int_playerStartingEnergy = value;
		}
	}
	
	public int EnemyStartingResources{
		get{
			return int_enemyStartingResources;
		}
		set{
			int_enemyStartingResources = value;
		}
	}
	
	public int EnemyStartingEnergy{
		get{
			return int_enemyStartingEnergy;
		}
		set{
			int_enemyStartingEnergy = value;
		}
	}

	public float MissionTimeLimit{
		get{
			return flt_missionTimeLimit;
		}
		set{
			this.flt_missionTimeLimit = value;
		}
	}

	public int MissionResourcesGoal{
		get{
			return int_missionResourcesGoal;
		}
		set{
			this.int_missionResourcesGoal = value;
		}
	}

	public int MissionReward{
		get{
			return int_missionreward;
		}
		set{
			int_missionreward = value;
		}
	}

}
