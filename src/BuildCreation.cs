/*
 * Keeps the building catalogue and the player's unlocked mechs, filters both by type for pickers,
 * and manages a single preview model shown before a real placement. initBldCreation must run
 * first, because it fills both lists. A preview call stores the target position and spawns the
 * preview. createBuilding then places a building at that stored position, and createMech places a
 * mech into a given bay. Both of them, like cancelBuild, remove the preview.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildCreation
{
    
    dataManager adatamanager = null;

    /// <summary>
    /// Every asset under Resources/Units/Building, each cast with as BuildingInfo; filled once by
    /// loadAllBuilding.
    /// </summary>
    List<BuildingInfo> F_blds;
    /// <summary>
    /// Taken from the data manager's unlocked list, so only unlocked mechs can be listed or built
    /// here.
    /// </summary>
    List<MechInfo> F_Mechs;

    /// <summary>
    /// At most one preview exists at a time; each preview call destroys the previous one before
    /// this reference is replaced.
    /// </summary>
    GameObject tmpModel;
    /// <summary>
    /// Set by both preview methods and read by createBuilding, so a building is placed where its
    /// last preview was shown.
    /// </summary>
    Vector3 intendedPosition;


    public BuildCreation(){}

    public void initBldCreation(dataManager amanager)
    {
        adatamanager = amanager;
        F_blds = new List<BuildingInfo>();
        F_Mechs = amanager.getUnlockedMechList();

        loadAllBuilding();
    }

    private void loadAllBuilding()
    {
        Object[] resources = Resources.LoadAll("Units/Building");
        foreach(Object anObj in resources)
        {
            F_blds.Add(anObj as BuildingInfo);
        }
    }

    public List<MechInfo> getMechOfType(MechTypeList amechtype)
    {
        List<MechInfo> returnList = new List<MechInfo>();
        foreach(MechInfo anObject in F_Mechs)
        {
            if (anObject.MechType == amechtype)
            {
                returnList.Add(anObject);
            }
        }
        return returnList;
    }

    /// <summary>
    /// Applies the same filter in the same order as getMechOfType, so entry i here is the thumbnail
    /// of entry i there while F_Mechs is unchanged.
    /// </summary>
    public List<Texture> getMechOfTypeThb(MechTypeList amechtype)
    {
        List<Texture> returnList = new List<Texture>();
        foreach (MechInfo anObject in F_Mechs)
        {
            if (anObject.MechType == amechtype)
            {
                returnList.Add(anObject.MechThumbnail);
            }
        }
        return returnList;
    }

    public List<BuildingInfo> getBuildingOfType(Battle_BuildingTypeList atype)
    {
        List<BuildingInfo> returnList = new List<BuildingInfo>();
        foreach (BuildingInfo anObject in F_blds)
        {
            if (anObject.BattleBuildingType == atype)
            {
                returnList.Add(anObject);
            }
        }
        return returnList;
    }

    /// <summary>
    /// Mirrors getBuildingOfType, so thumbnails line up index for index with that list.
    /// </summary>
    public List<Texture> getBuildingThb(Battle_BuildingTypeList atype)
    {
        List<Texture> returnList = new List<Texture>();
        foreach (BuildingInfo anObject in F_blds)
        {
            if (anObject.BattleBuildingType == atype)
            {
                returnList.Add(anObject.BuildingThumbnail);
            }
        }
        return returnList;
    }

    public void createTempMech(MechInfo amech, Vector3 apos)
    {
        if (tmpModel != null)
            Object.Destroy(tmpModel);

        intendedPosition = apos;
        createTmpModel(amech.MechModelLowRes);
    }

    public void createMech(MechInfo amech, Transform amechbay)
    {
        // createMech does not use intendedPosition; placement goes through the given mech bay
        // instead.
        Object.Destroy(tmpModel);

        _mechPlacement amechanism = new _mechPlacement();
        amechanism.initPlacement(amech, amechbay, Side.Player);
    }

    public void createTmpBuilding(BuildingInfo abldInfo, Vector3 bldPos)
    {
        if (tmpModel != null)
            Object.Destroy(tmpModel);

        intendedPosition = bldPos;
        // The blue building model serves as the preview shape for every building.
        createTmpModel(abldInfo.BuildingModel_Blue.gameObject);
    }

    public void createBuilding(BuildingInfo abldInfo)
    {
        Object.Destroy(tmpModel);


        BuildingPlacement abldPlacement = new BuildingPlacement();
        // Unlike mission setup, which passes false for both flags, a player-built building passes
        // true for both.
        abldPlacement.placeBuilding(abldInfo, intendedPosition, Side.Player, true, true);
    }

    private void createTmpModel(GameObject amodel)
    {
        Material tmpmat = Resources.Load("Materials/tmpBld/tmpBld") as Material;

       
        // The wrapper owns the preview; parenting the model copy under it below lets one Destroy
        // of tmpModel remove both.
        tmpModel = Object.Instantiate(Resources.Load("ArtAsset/ScnProp/pfb_tmpbld")) as GameObject;
        tmpModel.transform.position = intendedPosition;
        tmpModel.tag = "tmpBlds";

        GameObject tmpBld = Object.Instantiate(amodel) as GameObject;
        tmpBld.transform.position = tmpModel.transform.position;
        Renderer[] renderers = tmpBld.GetComponentsInChildren<Renderer>();

        // Every renderer in the copy, children included, is given the preview material in place of
        // its own.
        foreach (Renderer r in renderers)
        {
            r.material = tmpmat;
        }

        tmpBld.transform.parent = tmpModel.transform;
    }

    public void cancelBuild()
    {
        if(tmpModel != null)
            Object.Destroy(tmpModel);
    }
}
