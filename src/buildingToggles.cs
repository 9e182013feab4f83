/*
 * Collects world positions of tagged buildings for tile display. Each Show* method refills the
 * shared PositionList with scene objects that meet its condition, and getCurrentBuildingPositions
 * returns whichever list was filled last, so a Show* call must come first.
 * getFriendlyUnbuildablePosition returns its own new list, though its helper also overwrites
 * PositionList with all friendly buildings.
 */
using UnityEngine;
using System.Collections.Generic;

public class buildingToggles
{
    /// <summary>
    /// Replaced with a new list on each refill, so a caller holding an earlier reference keeps the
    /// old positions.
    /// </summary>
    private List<Vector3> PositionList = new List<Vector3>();


    private GameObject[] getAllFriendlyBuilding()
    {
        GameObject[] list = GameObject.FindGameObjectsWithTag("FriendlyBuilding");
        PositionList = new List<Vector3>();
		foreach(GameObject bld in list)
		{
			PositionList.Add(bld.transform.position);
		}

        return list;
    }
	
	private GameObject[] getAllFriendlyMechs()
    {
        GameObject[] list = GameObject.FindGameObjectsWithTag("FriendlyMech");

        return list;
    }

    private void togglebuildOnOff(bool onoff, GameObject aobject)
    {
        // In Unity this includes the object's own Renderer, so the root is set both above and in
        // the loop.
        Renderer[] renderlist = aobject.GetComponentsInChildren<Renderer>();

        Renderer ober = aobject.GetComponent<Renderer>();
        if (ober != null)
        {
            ober.enabled = onoff;
        }

        if (renderlist == null) return;

        foreach (Renderer arends in renderlist)
        {
            arends.enabled = onoff;
        }
    }

	/*for displaying built road tile*/
	public List<Vector3> getFriendlyUnbuildablePosition()
	{
		GameObject[] list = getAllFriendlyBuilding();
		List<Vector3> posList = new List<Vector3>();
		foreach(GameObject bld in list)
		{
			posList.Add(bld.transform.position);
		}
		return posList;
	}

    /// <summary>
    /// Keeps offensive buildings that are not on cooldown.
    /// </summary>
    public void ShowAllAttackableOffensive()
    {
        GameObject[] list = getAllFriendlyBuilding();
        PositionList = new List<Vector3>();
		foreach(GameObject bld in list)
		{
            if (bld.GetComponent<_bld_offensive>())
            {
                if (!bld.GetComponent<_bld_offensive>().IsBldOnCoolDown())
                {
                    PositionList.Add(bld.transform.position);
                }
            }
		}
    }

	/// <summary>
	/// Keeps mechbays that can launch and have a mech in base.
	/// </summary>
	public void ShowAllLaunchableMechbay()
	{
		GameObject[] list = getAllFriendlyBuilding();
        PositionList = new List<Vector3>();
		foreach(GameObject bld in list)
		{
			if(bld.GetComponent<_bld_Mechbay>())
			{
				if(bld.GetComponent<_bld_Mechbay>().CanThisBuildLaunch && bld.GetComponent<_bld_Mechbay>().IsMechInBase)
				{
					PositionList.Add(bld.transform.position);
				}
			}
		}

	}

	/// <summary>
	/// Keeps mechbays that can build a mech; buildMenu calls this before drawing mechbay tiles.
	/// </summary>
	public void ShowAllBuildableMechbay()
	{

		GameObject[] list = getAllFriendlyBuilding();
        PositionList = new List<Vector3>();
		foreach(GameObject bld in list)
		{
			if(bld.GetComponent<_bld_Mechbay>())
			{
				if(bld.GetComponent<_bld_Mechbay>().CanThisBuildMech)
				{
					PositionList.Add(bld.transform.position);
				}
			}
		}

	}



	public void showEnemyBldPosition()
	{
		// Enemy buildings are listed regardless of their state.
		GameObject[] AIbldlist = GameObject.FindGameObjectsWithTag("AIBuilding");
		PositionList = new List<Vector3>();
		foreach(GameObject bld in AIbldlist)
		{
			PositionList.Add(bld.transform.position);
		}
	}

    public List<Vector3> getCurrentBuildingPositions()
    {
        return PositionList;
    }

}
