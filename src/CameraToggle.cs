/*
 * Sets up four scene cameras around the friendly and AI spawn points and keeps exactly one of them
 * enabled. It also tracks which view is active, which side that view shows and which island button
 * is highlighted. init must run once before anything else: it finds buttons and cameras by object
 * name, places them, then switches to the building camera. Public setters and click handling all
 * route through the four setCamTo methods. Each of those enables one camera, disables the other
 * three, records status and side, and updates the button fades. getCurrentCamera returns whichever
 * camera was enabled last.
 */
using UnityEngine;

public class CameraToggle 
{

    /// <summary>
    /// Custom marks the AI camera after setTrackDestination has moved it.
    /// </summary>
    enum CamStatus { FriendlyIsland, AIIsland, BuildingCamera, AttackCamera, Custom };
    CamStatus currentCamStatus;

    /// <summary>
    /// Player for the default and building views; AI for the AI, attack and tracking views.
    /// </summary>
    Side CamSide;

    GUITexture FriendlyIsland;
    GUITexture AIIsland;
    Vector3 F_position;
    Vector3 A_position;
    Vector3 CamEulerAngle;

    bool canMove;
    Camera cam;
    Camera Building_Camera;
    Camera AI_Camera;
    Camera Attack_Camera;
    Camera Default_Camera;
    _battleCtrl_mk2 abattleContrl;

	public CameraToggle(){}

    public void init(GameObject CameraGroup)
    {
        cam = Camera.main;
        // Buttons are matched by exact object name; any other GUITexture under the group is
        // ignored.
        GUITexture[] allguitex = CameraGroup.GetComponentsInChildren<GUITexture>();
        foreach (GUITexture anObject in allguitex)
        {
            if(anObject.transform.name == "btn_toggleFriendlyIsland")
                FriendlyIsland = anObject;
            if (anObject.transform.name == "btn_toggleAIIsland")
                AIIsland = anObject;

        }

        // Cameras are matched by exact GameObject name, so the scene needs objects with these four
        // names.
        Camera[] allcameras = Object.FindObjectsOfType(typeof(Camera)) as Camera[];
        foreach (Camera acam in allcameras)
        {
            if (acam.transform.name == "Main Camera")
                Default_Camera = acam;
            if (acam.transform.name == "Building_Camera")
                Building_Camera = acam;
            if (acam.transform.name == "AI_Camera")
                AI_Camera = acam;
            if (acam.transform.name == "Attack_Camera")
                Attack_Camera = acam;
        }

        GameObject AISpawnPoint = GameObject.Find("AI_spawnpoint");
        GameObject FriendlySpawnPoint = GameObject.Find("friendly_spawnpoint");

        // Example: a spawn point at (1000, 0, 200) gives F_position (450, 550, 200). With Euler
        // (45, 90, 0) the camera faces +x pitched 45 degrees down, so its centre line meets the
        // ground at the spawn point itself.
        float camholdDis = 550;
        F_position = new Vector3(FriendlySpawnPoint.transform.position.x - camholdDis,
                                                                FriendlySpawnPoint.transform.position.y + camholdDis, FriendlySpawnPoint.transform.position.z);
        A_position = new Vector3(AISpawnPoint.transform.position.x - camholdDis,
                                AISpawnPoint.transform.position.y + camholdDis, AISpawnPoint.transform.position.z);
        CamEulerAngle = new Vector3(45, 90, 0);

        cam.transform.position = F_position;

        //Default camera
        Default_Camera.transform.position = F_position;
        Default_Camera.transform.eulerAngles = CamEulerAngle;
        // Perspective, so orthographicSize has no effect while this stays false.
        Default_Camera.orthographic = false;
        Default_Camera.orthographicSize = 100;
        Default_Camera.farClipPlane = 4500;

        // The top-down cameras sit over the spawn point's x (F_position.x + 550) at height 5500
        // and are pitched 90 degrees to look straight down. In the example above that puts the
        // building camera at (1000, 5500, 200).
        float camheight = 5500;
        Building_Camera.transform.position = new Vector3(F_position.x + camholdDis,
                                                                                camheight, F_position.z);
        Building_Camera.transform.eulerAngles = new Vector3(90, 90, 0);
        Building_Camera.orthographic = true;
        // In orthographic mode this is half the view's height in world units, so 700 units of
        // ground are visible top to bottom.
        Building_Camera.orthographicSize = 350;
        Building_Camera.farClipPlane = 10000;

        AI_Camera.transform.position = A_position;
        AI_Camera.transform.eulerAngles = CamEulerAngle;
        AI_Camera.orthographic = false;
        AI_Camera.orthographicSize = 100;
        AI_Camera.farClipPlane = 4500;

        Attack_Camera.transform.position = new Vector3(A_position.x + camholdDis,
                                        camheight, A_position.z);
        Attack_Camera.transform.eulerAngles = new Vector3(90, 90, 0);
        Attack_Camera.orthographic = true;
        Attack_Camera.orthographicSize = 350;
        Attack_Camera.farClipPlane = 10000;

        // Leaves the building camera as the only enabled camera, with the friendly button
        // highlighted.
        setBuildingCamera();

        currentCamStatus = CamStatus.BuildingCamera;

        abattleContrl = Object.FindObjectOfType(typeof(_battleCtrl_mk2)) as _battleCtrl_mk2;
    }

    /// <summary>
    /// Both buttons are tested against the same screen position. Clicking the friendly button while
    /// the friendly view is already active returns at once, which skips the AI test as well.
    /// </summary>
    public void CamOperation(Vector3 clickPos)
    {

        if (FriendlyIsland.HitTest(clickPos))
        {
            if (CamStatus.FriendlyIsland == currentCamStatus)
                return;
            backToFriendlyIsland();
        }
        if(AIIsland.HitTest(clickPos))
        {
            setCameraToAI();
        }
    }

    public void setDefaultCamera()
    {
        setCameraToFriendly();
    }

    private void FriendlyFade()
    {
        // Only alpha differs: 0.5 for the button of the side in view and 0.15 for the other.
        Vector4 fadedColor = new Vector4(0.5f, 0.5f, 0.5f, 0.15f);
        Vector4 activeColor = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);

        FriendlyIsland.color = activeColor;
        AIIsland.color = fadedColor;       
    }

    private void AIFade()
    {
        Vector4 fadedColor = new Vector4(0.5f, 0.5f, 0.5f, 0.15f);
        Vector4 activeColor = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);

        FriendlyIsland.color = fadedColor;
        AIIsland.color = activeColor;
    }

    private void AllFade()
    {
        Vector4 fadedColor = new Vector4(0.5f, 0.5f, 0.5f, 0.15f);

        FriendlyIsland.color = fadedColor;
        AIIsland.color = fadedColor;
    }

    private void setCameraToFriendly()
    {       
        setCamToDefaultCamera();
    }

    public void backToFriendlyIsland()
    {
        setCamToDefaultCamera();
    }

    private void setCameraToAI()
    {
        setCamToAICamera();
    }

    private void setCamToDefaultCamera()
    {
        cam = Default_Camera;
        cam.enabled = true;

        Attack_Camera.enabled = false;
        Building_Camera.enabled = false;
        AI_Camera.enabled = false;

        CamSide = Side.Player;
        currentCamStatus = CamStatus.FriendlyIsland;
        FriendlyFade();

    }

    private void setCamToBuildingCamera()
    {
        cam = Building_Camera;
        cam.enabled = true;

        Attack_Camera.enabled = false;
        AI_Camera.enabled = false;
        Default_Camera.enabled = false;

        CamSide = Side.Player;
        currentCamStatus = CamStatus.BuildingCamera;
        FriendlyFade();
    }

    private void setCamToAICamera()
    {
        cam = AI_Camera;
        cam.enabled = true;

        Attack_Camera.enabled = false;
        Building_Camera.enabled = false;
        Default_Camera.enabled = false;

        CamSide = Side.AI;
        currentCamStatus = CamStatus.AIIsland;
        AIFade();
    }

    private void setCamToAttackCamera()
    {
        cam = Attack_Camera;
        cam.enabled = true;

        Default_Camera.enabled = false;
        Building_Camera.enabled = false;
        AI_Camera.enabled = false;

        CamSide = Side.AI;
        currentCamStatus = CamStatus.AttackCamera;
        AIFade();
    }

    public Camera getCurrentCamera()
    {
        return cam;
    }

    public void setBuildingCamera(bool ignoreStatus = false)
    {
        setCamToBuildingCamera();
    }

    public void setAttackCamera()
    {
        setCamToAttackCamera();
    }

    public Side getCamSide()
    {
        return CamSide;
    }

    /// <summary>
    /// Switches to the AI camera, then moves it 250 units toward -x from the target while keeping
    /// its current height. For example, a target at (2000, 40, 300) puts the camera at (1750, y,
    /// 300); because it faces +x, it looks toward the target. Status becomes Custom, so a later
    /// click on the friendly button is no longer ignored.
    /// </summary>
    public void setTrackDestination(Vector3 apos)
    {
        setCameraToAI();

        float newX = apos.x - 250;
        float newZ = apos.z;

        AI_Camera.transform.position = new Vector3(newX, AI_Camera.transform.position.y, newZ);
        currentCamStatus = CamStatus.Custom;
        CamSide = Side.AI;
        AIFade();
    }
}
