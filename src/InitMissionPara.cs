/*
 * Sets up the mission at start. It spawns the mission map, marks its collidable pieces, splits it
 * into separate objects, places both sides' starting buildings, and records the mission goals. The
 * three getters return meaningful values only after initMission has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class InitMissionPara
{
    int AICommandCenterCount;
    int ResourceGoal;
    float TimeLimit;

    public InitMissionPara() { }

    public void initMission(dataManager adatamanager)
    {
        GameObject missionIsland = Object.Instantiate(adatamanager.getMissionMap()) as GameObject;
        Transform[] alltransfroms = missionIsland.GetComponentsInChildren<Transform>();

        foreach (Transform atransfrom in alltransfroms)
        {
            // Layer 2 is Unity's built-in Ignore Raycast layer. Any object whose name contains
            // Collidable also gets the terraincollidable tag.
            if (atransfrom.name.Contains("Collidable"))
            {
                atransfrom.gameObject.layer = 2;
                atransfrom.gameObject.tag = "terraincollidable";
            }

        }

        SeprateIsland(ref missionIsland);

        List<BuildingInfo> friendlyBlds = adatamanager.getFriednlyBuildings();
        List<Vector3> friendlyBldPos= adatamanager.getFriendlyBuildingPos();
        // Buildings and positions are paired by index, so each position list needs at least as
        // many entries as its building list.
        for (int i = 0; i<friendlyBlds.Count; i++)
        {
            BuildingPlacement abldPlacement = new BuildingPlacement();
            abldPlacement.placeBuilding(friendlyBlds[i],friendlyBldPos[i], Side.Player, false, false);
        }

        List<BuildingInfo> aiBlds = adatamanager.getAIBuildings();
        List<Vector3> aiBldPos = adatamanager.getAIBuildingPos();
        for (int i = 0; i < aiBlds.Count; i++)
        {
            BuildingPlacement abldPlacement = new BuildingPlacement();
            abldPlacement.placeBuilding(aiBlds[i], aiBldPos[i], Side.AI, false, false);
            // Only Special buildings count as AI command centers. The counter starts at 0 and is
            // not reset in this method.
            if (aiBlds[i].BuildingType == BuildingtypeList.Special)
            {
                AICommandCenterCount++;
            }
        }

        TimeLimit = adatamanager.getMissionTimeLimit();
        ResourceGoal = adatamanager.getMissionResourcesGoal();  
    }

    /// <summary>
    /// Clones every Transform in the hierarchy, root included, as a standalone object and repeats
    /// the Collidable marking on the clones. It then destroys each scene object whose name contains
    /// pfb_mission.
    /// </summary>
    private void SeprateIsland(ref GameObject anObject)
    {
        Transform[] alltransfroms = anObject.GetComponentsInChildren<Transform>();

        foreach (Transform atransfrom in alltransfroms)
        {

            GameObject aNitted = Object.Instantiate(atransfrom.gameObject) as GameObject;

            if (aNitted.name.Contains("Collidable"))
            {
                aNitted.layer = 2;
                aNitted.tag = "terraincollidable";
            }
        }

        Transform[] sceneTransforms = Object.FindObjectsOfType(typeof(Transform)) as Transform[];
        foreach (Transform t in sceneTransforms)
        {
            if (t.name.Contains("pfb_mission"))
                Object.Destroy(t.gameObject);
        }
    }

    public float getTimeLimit()
    {
        return TimeLimit;
    }

    public int getRsourceGoal()
    {
        return ResourceGoal;
    }

    public int getAICommandCenterCount()
    {
        return AICommandCenterCount;
    }
}
