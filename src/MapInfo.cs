/*
 * Defines a ScriptableObject asset describing a map: its name, its mesh object, and, for the
 * friendly and the AI side, a list of building infos plus lists of building, buildable and
 * deployable positions. Properties hand back the list objects themselves, so a caller that adds or
 * removes entries changes the asset's lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapInfo:ScriptableObject{
	
	public string str_mapname;
	public GameObject gbj_mapmesh;
	/// <summary>
	/// This class does not tie the building list to its position list: it checks neither their
	/// counts nor any index pairing.
	/// </summary>
	public List<BuildingInfo> bldinfo_friendlybuildings;
	public List<Vector3> vector_friendlybuildingpos;
	public List<Vector3> vector_friendlybuildabletilepos;
	public List<Vector3> vector_friendlydeployablepos;
	public List<BuildingInfo> bldinfo_aibuilding;
	public List<Vector3> vector_aibuildingpos;
	public List<Vector3> vector_aibuildableyilepos;
	public List<Vector3> vector_aideployablepos;

	
	public GameObject MapMesh{
		get{
			return this.gbj_mapmesh;
		}
		set{
			this.gbj_mapmesh = value;
		}
	}
	
	public string MapName{
		get{
			return this.str_mapname;
		}
		set{
			this.str_mapname = value;
		}
	}

	public List<BuildingInfo> FriendlyBuildings{
		get{
			return this.bldinfo_friendlybuildings;
		}
		set{
			this.bldinfo_friendlybuildings = value;
		}
	}

	/// <summary>
	/// The property is spelled FriendBuildingsPos, not Friendly, and MissionData calls it under
	/// that name.
	/// </summary>
	public List<Vector3> FriendBuildingsPos{
		get{
			return this.vector_friendlybuildingpos;
		}
		set{
			this.vector_friendlybuildingpos = value;
		}
	}

	public List<Vector3> FriendlyBuildablePos{
		get{
			return this.vector_friendlybuildabletilepos;
		}
		set{
			this.vector_friendlybuildabletilepos = value;
		}
	}

	public List<Vector3> FriendlyDeployablePos{
		get{
			return this.vector_friendlydeployablepos;
		}
		set{
			this.vector_friendlydeployablepos = value;
		}
	}

	public List<BuildingInfo> AIBuildings{
		get{
			return this.bldinfo_aibuilding;
		}
		set{
			this.bldinfo_aibuilding = value;
		}
	}
	
	public List<Vector3> AIBuildingPos{
		get{
			return this.vector_aibuildingpos;
		}
		set{
			this.vector_aibuildingpos = value;
		}
	}

	public List<Vector3> AIBuildablePos{
		get{
			return this.vector_aibuildableyilepos;
		}
		set{
			this.vector_aibuildableyilepos = value;
		}
	}

	public List<Vector3> AIDeployablePos{
		get{
			return this.vector_aideployablepos;
		}
		set{
			this.vector_aideployablepos = value;
		}
	}
}
