/*
 * Runs the player's two attack flows from screen positions passed to OffensiveOperation: a missile
 * strike from one silo, and a launch of up to four mechs from mech bays. The caller picks a flow
 * by setting AttackWith. On the next call the change is spotted against chg_currentOffensiveType,
 * the matching panel and tiles are shown, and the flow enters its unit-selection phase. Each flow
 * then goes from picking an attacking building to picking a target and confirming it, using
 * PickPosition raycasts and a cursor model that the confirming click must hit. CancelAttack
 * returns every phase, panel, list and the type to their idle state.
 */
using UnityEngine;
using System.Collections.Generic;

public class OffensiveManager {

    //global variables
    //phases differ from weapon
    private enum OffensivePhase {
        SelectAtkUnit,
        SelectTarget,
        none
    }
    /// <summary>
    /// Each flow keeps its own phase; none means that flow is idle, as set by initialisation and
    /// CancelAttack.
    /// </summary>
    private OffensivePhase MissileAttackPhase;
    private OffensivePhase MechAttackPhase;

    //current offensive type
    private OffensvieType currentOffensiveType;
    /// <summary>
    /// Holds the type last set up by OffensiveOperation; while it differs from
    /// currentOffensiveType, the next call runs the one-time panel and tile setup.
    /// </summary>
    private OffensvieType chg_currentOffensiveType;

    //variables use in mech launch
    private int launchingCount;
    /// <summary>
    /// Costs are energy per queued mech and per missile strike; launchingCount, declared above,
    /// counts queued mechs from 0 to 4, and launchingCount - 1 indexes the newest entry in
    /// LaunchingMbay, DeployPosition and MechThumbnails.
    /// </summary>
    private int launchingCost;
    private int missileAtkCost;

    //variables for mech launching GUI
    private GameObject MechLaunchingGroup;
    private List<GUITexture> MechThumbnails;
    private GUITexture btn_cancelLaunch;
    private GUITexture btn_launchMech;
    private GUITexture btn_track;
    private GUITexture btn_btmMech;
    private GUITexture btn_btmMissile;
    private GUIText txt_launchingCost;

    // variables for missile GUI
    private GUITexture MissileThb;
    private GUITexture btn_cancelMissileAttack;
    private GameObject MissileLaunchingGroup;

    //member variable
    private bool isPreparingMissileAttack;
    private bool isPreparingMechLaunch;
    private bool canTrack;
    /// <summary>
    /// One picker is kept for the whole session because it stores the last picked position and
    /// building between calls.
    /// </summary>
    private PickPosition apicker;
    private TilePlacement anewTile;
    private buildingToggles abuildingToggle;
    private CameraToggle aNewCamToggle;    
    private InGameMsgs anIngameMsg;
    private _battleCtrl_mk2 abattleControl;

    //audio
    private soundPlayer errorSound;
    
    //target position model
    private GameObject targePosModel;
    /// <summary>
    /// Target chosen in the select-target phase, read by missile firing, mech destination setting
    /// and the duplicate check; CancelAttack sets it back to the zero vector.
    /// </summary>
    private Vector3 intendedPos;

    //attacking unit specific variable
    private GameObject selectedMissileSilo;
    private GameObject currentMbay;
    /// <summary>
    /// LaunchingMbay and DeployPosition run in parallel: entry i of each is the bay and the
    /// destination of the i-th queued mech.
    /// </summary>
    private List<GameObject> LaunchingMbay;
    private List<Vector3> DeployPosition;
    /// <summary>
    /// Destination the track button sends the camera to; launchMech leaves it at the destination of
    /// the last non-null queued bay.
    /// </summary>
    private Vector3 TrackablePos;
    private OffensiveMonitor aMechMonitor;

    //area constructs
    private guiareatest controlpad;
    /// <summary>
    /// Screen areas covered by the camera pad and the two panels; checkPadArea uses them so that
    /// taps on UI are not also read as world picks.
    /// </summary>
    private guiareatest launcharea;
    private guiareatest atkarea;

    //initialization
    public void initOffensiveManager (_battleGUIPlacement aplacement, TilePlacement atileplacement, buildingToggles abldtoggle, CameraToggle acamtoggle, InGameMsgs msg, _battleCtrl_mk2 acontrol)
    {
        // The lists are created here before any other method reads them; CancelAttack later swaps
        // in new lists instead of clearing these.
        LaunchingMbay  = new List<GameObject>();
        DeployPosition = new List<Vector3>();
        MechLaunchingGroup  = aplacement.getLaunchGroup();
        MechThumbnails      = aplacement.getLaunchThumnails();
        btn_cancelLaunch    = aplacement.getCancelLaunchBtn();
        btn_launchMech      = aplacement.getLaunchgrpLaunchBtn();
        btn_track           = aplacement.getTrackBtn();
        // The track button stays disabled until StartingTracking turns it on.
        btn_track.enabled   = false;
        btn_btmMech         = aplacement.getBtnLaunch();
        btn_btmMissile      = aplacement.getBtnAttack();
        txt_launchingCost   = aplacement.getLaunchingEnergyText();
        txt_launchingCost.text = "0 Energy";
        launchingCost       = 200;
        missileAtkCost      = 100;

        //missile menu
        MissileLaunchingGroup       = aplacement.getAttackgrp();
        btn_cancelMissileAttack     = aplacement.getCancelAttackBtn();
        MissileThb                  = aplacement.getAtkThumbnail();

        //external resource linkage
        anewTile            = atileplacement;
        abuildingToggle     = abldtoggle;
        aNewCamToggle       = acamtoggle;
        anIngameMsg     = msg;
        abattleControl  = acontrol;
        
        apicker = new PickPosition();
        // Both panels start hidden and both phases start at none, so nothing shows until
        // AttackWith is changed.
        hideMissileGroup();
        hideMechLaunchingGroup();

        currentOffensiveType = OffensvieType.none;
        // Matching the change marker to the current type means the first call runs no setup until
        // a flow is chosen.
        chg_currentOffensiveType = currentOffensiveType;
        MechAttackPhase = OffensivePhase.none;
        MissileAttackPhase = OffensivePhase.none;

        foreach (GUITexture atexture in MechThumbnails)
        {
            atexture.texture = null;
        }
        
        //hit area
        controlpad   = aplacement.getCamPadControlArea();
        atkarea      = aplacement.getAtkArea();
        launcharea   = aplacement.getLaunchArea();

        //audio
        errorSound = new soundPlayer();
        // Needs a scene object named SoundSource_error that has an AudioSource; GameObject.Find
        // returns null otherwise, and the GetComponent call then throws.
        errorSound.assignSource(GameObject.Find("SoundSource_error").GetComponent<AudioSource>());
    }

    public bool AttackingWithMissile { get{return isPreparingMissileAttack;} set{isPreparingMissileAttack = value;} }
    public bool AttackingWithMech{ get{return isPreparingMechLaunch;} set{isPreparingMechLaunch = value;} }

    /// <summary>
    /// Called with a screen position for each input. The phase blocks are plain ifs, so a click
    /// that moves a flow to its next phase is also tested by the next block in the same call.
    /// </summary>
    public void OffensiveOperation(Vector3 aposition)
    {
        // Old tiles are hidden first so that tiles from the previous flow never stay on screen.
        if (chg_currentOffensiveType != currentOffensiveType)
        {
            chg_currentOffensiveType = currentOffensiveType;
            anewTile.HideAllTiles();
            if (currentOffensiveType != OffensvieType.none)
                aNewCamToggle.setBuildingCamera(false);

            switch (currentOffensiveType)
            {
                case OffensvieType.Missile:
                    hideMechLaunchingGroup();
                    showMissileGroup();
                    abuildingToggle.ShowAllAttackableOffensive();
                    anewTile.showLaunchableMissilesilo(abuildingToggle.getCurrentBuildingPositions());
                    // Missile setup: highlight silos that can fire, then wait for one to be
                    // picked.
                    MissileAttackPhase = OffensivePhase.SelectAtkUnit;
                    anIngameMsg.SelectMissileSilo();
                    break;
                case OffensvieType.Mech:
                    hideMissileGroup();
                    showMechLaunchingGroup();
                    abuildingToggle.ShowAllLaunchableMechbay();
                    anewTile.showLaunchableMechbay(abuildingToggle.getCurrentBuildingPositions());
                    // Mech setup mirrors the missile setup with mech bays.
                    MechAttackPhase = OffensivePhase.SelectAtkUnit;
                    anIngameMsg.SelectMby();
                    break;
                case OffensvieType.none:
                    hideMissileGroup();
                    hideMechLaunchingGroup();
                    break;
            }
        }

        //process offensive functions        
        //missile selection
        if (currentOffensiveType == OffensvieType.Missile)
        {
            
            // The cancel button is checked before the phases; after CancelAttack both phases are
            // none, so the blocks below do nothing for this click.
            if (btn_cancelMissileAttack.HitTest(aposition))
            {
                CancelAttack();
                // Dims the bottom missile button; the same colour marks the end of every attack
                // path.
                btn_btmMissile.color = new Color(0.5f, 0.5f, 0.5f, 0.15f);
                aNewCamToggle.backToFriendlyIsland();
            }

            if (MissileAttackPhase == OffensivePhase.SelectAtkUnit)
            {
                // Energy is checked on every call while a silo is being picked. For example, with
                // 99 energy and a cost of 100 the flow aborts at once: the type goes back to none,
                // the tiles and panel are hidden and the default camera returns.
                bool enoughEnergy = true;
                // check for energy
                if (abattleControl.getCurrentEnergy() < missileAtkCost)
                {
                    enoughEnergy = false;
                }

                if (!enoughEnergy)
                {
                    anIngameMsg.InsufficientEnergy();
                    currentOffensiveType = OffensvieType.none;
                    anewTile.HideAllTiles();
                    hideMissileGroup();
                    
                    //play audio clip
                    if (abattleControl.getDataManager().checkFXSoundSetting())
                        errorSound.playAudio();

                    btn_btmMissile.color = new Color(0.5f, 0.5f, 0.5f, 0.15f);
                    aNewCamToggle.setDefaultCamera();
                    return;
                }
                else
                {
                    // Succeeds only on a building with _bld_offensive that is not on cooldown.
                    bool isValidBld = apicker.getAttackableMissile(aposition, aNewCamToggle.getCurrentCamera());
                    if (isValidBld)
                    {
                        if (!checkPadArea(aposition))
                        {
                            // Move to targeting, mark the silo as about to fire (CancelAttack
                            // undoes this with CancelFire), then show its thumbnail and the
                            // attackable tiles.
                            MissileAttackPhase = OffensivePhase.SelectTarget;
                            selectedMissileSilo = apicker.getSelectedBuilding();
                            selectedMissileSilo.GetComponent<_bld_offensive>().AboutToFire();
                            getSiloThumbnail();
                            aNewCamToggle.setAttackCamera();
                            anewTile.showAttackablePosition();
                            anIngameMsg.PickTargetLocation();
                        }
                    }
                }
            }
        
            if (MissileAttackPhase == OffensivePhase.SelectTarget)
            {
                // The silo can be destroyed while the player aims; Unity's null check catches that
                // and the attack is dropped.
                if (selectedMissileSilo == null)
                {
                    CancelAttack();
                    return;
                }

                // Any collider other than the cursor counts as a target, and the stored position
                // is that collider's transform position, so targets snap to object origins.
                bool isvalidPos = apicker.getAttackPosition(aposition, aNewCamToggle.getCurrentCamera());
                if (isvalidPos)
                {
                    if (!checkPadArea(aposition))
                    {
                        intendedPos = apicker.getPickedPosition();
                        instanceTargetPosModel();
                        // Returning here stops the same click from also being read as a
                        // confirmation; a later click must hit the cursor.
                        return;
                    }
                }
                
                bool confirmed = apicker.getTargetConfirmation(aposition, aNewCamToggle.getCurrentCamera());
                if (confirmed)
                {
                    // Energy is deducted only after confirmation; firing then happens before the
                    // reset, because CancelAttack clears the selected silo.
                    abattleControl.DeductCurrentEnergy(missileAtkCost);
                    MissileLaunching();
                    CancelAttack();
                    btn_btmMissile.color = new Color(0.5f, 0.5f, 0.5f, 0.15f);
                }
            }
        }
        
        //mech operation
        if (currentOffensiveType == OffensvieType.Mech)
        {
            if (btn_cancelLaunch.HitTest(aposition))
            {
                // cancelMechLaunch restores the queued bays and mechs before CancelAttack drops
                // the queue list.
                cancelMechLaunch();
                CancelAttack();
                btn_btmMech.color = new Color(0.5f, 0.5f, 0.5f, 0.15f);
                aNewCamToggle.backToFriendlyIsland();

            }

            if (MechAttackPhase == OffensivePhase.SelectAtkUnit)
            {
                // Accepts a bay that can launch and still holds its mech, or a friendly mech,
                // whose bay is then selected.
                bool isvalidBld = apicker.getLaunchbleMbay(aposition, aNewCamToggle.getCurrentCamera());
                if (isvalidBld)
                {
                    if (!checkPadArea(aposition))
                    {
                        // checkEnergy prices the whole queue plus this mech, though nothing is
                        // deducted until launch; if energy is short the phase stays on bay
                        // selection.
                        bool checkCost = checkEnergy();
                        if (!checkCost)
                        {
                            if (abattleControl.getDataManager().checkFXSoundSetting())
                                errorSound.playAudio();
                            anIngameMsg.InsufficientEnergy();
                            return;
                        }

                        currentMbay = apicker.getSelectedBuilding();
                        MechAttackPhase = OffensivePhase.SelectTarget;
                        aNewCamToggle.setAttackCamera();

                        UpdateDeployablePosition();
                        anIngameMsg.PickTargetLocation();
                    }
                }
            }

            if (MechAttackPhase == OffensivePhase.SelectTarget)
            {               
                // Destination picks work like missile targets but accept only tiles tagged
                // DeployableTile.
                bool isvalidpos = apicker.getDeployablePosition(aposition, aNewCamToggle.getCurrentCamera());
                if (isvalidpos)
                {
                    if (!checkPadArea(aposition))
                    {
                        intendedPos = apicker.getPickedPosition();
                        instanceTargetPosModel();
                        return;
                    }
                }

                bool confirmed = apicker.getTargetConfirmation(aposition, aNewCamToggle.getCurrentCamera());
                bool hasLaunchedAll = false;

                // Only a click on the cursor gets past this point.
                if (!confirmed)
                {
                    //do nothing if this click dosent land at destination model
                    return;
                }

                if (confirmed)
                {
                    if (!checkPadArea(aposition))
                    {
                        // Two mechs may not share a destination; the check compares intendedPos
                        // with the queued positions.
                        bool posIsNew = PositionIsNew();
                        if (!posIsNew)
                        {
                            anIngameMsg.DuplicatePosition();
                            return;
                        }
                        else
                        {
                            // The count goes up first because fillMechThumbnail and
                            // setDeployPosition both index with launchingCount - 1.
                            launchingCount++;
                            currentMbay.GetComponent<_bld_Mechbay>().PrepareToLaunch();
                            LaunchingMbay.Add(currentMbay);
                            
                            //thumbnail
                            fillMechThumbnail();
                            
                            //setDestination        
                            DeployPosition.Add(intendedPos);
                            setDeployPosition();
                            UpdateLaunchingCost();

                            //update avaiable destination position
                            anewTile.HideAllTiles();
                            abuildingToggle.ShowAllLaunchableMechbay();
                            anewTile.showLaunchableMechbay(abuildingToggle.getCurrentBuildingPositions());
                            // UpdateDeployablePosition hides the tiles again and shows the
                            // deployable set, which keeps the destinations already chosen.
                            UpdateDeployablePosition();									

                            // A fourth queued mech launches the group at once; with fewer, the
                            // flow goes back to picking another bay.
                            if (launchingCount == 4)
                            {
                                hasLaunchedAll = true;
                            }
                        }

                        if (!hasLaunchedAll)
                        {
                            // Back to bay selection for the next mech, with the building camera
                            // and the bay tiles restored.
                            MechAttackPhase = OffensivePhase.SelectAtkUnit;
                            aNewCamToggle.setBuildingCamera(true);
                            abuildingToggle.ShowAllLaunchableMechbay();
                            currentMbay = null;
                            anewTile.showLaunchableMechbay(abuildingToggle.getCurrentBuildingPositions());
                            anIngameMsg.SelectMby();
                            return;
                        }

                        if (hasLaunchedAll)
                        {
                            launchMech();
                            CancelAttack();
                        }
                    }
                }
            }
            
            //message sender
            if (btn_launchMech.HitTest(aposition))
            {
                launchMech();
                CancelAttack();
                btn_btmMech.color = new Color(0.5f, 0.5f, 0.5f, 0.15f);
            }
            
        }
        
        // The track button only responds while tracking is on and the camera is not on the AI
        // side; it moves the camera to TrackablePos.
        if (canTrack && abattleControl.getCamSide() != Side.AI)
        {
            if (btn_track.HitTest(aposition))
            {
                aNewCamToggle.setTrackDestination(TrackablePos);
            }
        }

        
        
    }

    /// <summary>
    /// A new value takes effect on the next OffensiveOperation call; setting none there hides both
    /// panels.
    /// </summary>
    public OffensvieType AttackWith
    { 
        get{ return currentOffensiveType;}
        set{ currentOffensiveType = value;}
    }

    /// <summary>
    /// Returns true when the position lies in the camera pad (only while the pad is on) or in the
    /// panel area of the active flow.
    /// </summary>
    bool checkPadArea(Vector3 position)
    {
        bool ishit = false;
        bool isHitLaunch = false;
        bool isHitAtk = false;

        if (abattleControl.isCameraPadOn())
            ishit =  controlpad.isInArea(position);
     
        if (currentOffensiveType == OffensvieType.Missile)
            isHitAtk = atkarea.isInArea(position);

        if (currentOffensiveType == OffensvieType.Mech)
            isHitLaunch = launcharea.isInArea(position);

        if (isHitAtk || isHitLaunch)
            ishit = true;

        return ishit;
    }

    /// <summary>
    /// Shows the cost of the whole queue; for example, 3 queued mechs at 200 each display "600
    /// Energy".
    /// </summary>
    void UpdateLaunchingCost()
    {
        int totalCost = launchingCost * launchingCount;
        txt_launchingCost.text = totalCost.ToString() + " Energy";
    }

    /// <summary>
    /// Enemy building positions plus the destinations already chosen are passed to
    /// showDeployableTile, so chosen tiles stay visible and PositionIsNew rejects picking them
    /// again.
    /// </summary>
    void UpdateDeployablePosition()
    {
        anewTile.HideAllTiles();

        abuildingToggle.showEnemyBldPosition();
        List<Vector3> availablePosition = abuildingToggle.getCurrentBuildingPositions();
        if (DeployPosition.Count > 0)
        {
            foreach(Vector3 apos in DeployPosition)
            {
                availablePosition.Add(apos);
            }
        }

        anewTile.showDeployableTile(availablePosition);
    }

    /// <summary>
    /// The test is strict. For example, with one mech queued the next one needs more than (1 + 1) *
    /// 200 = 400, so exactly 400 energy refuses it.
    /// </summary>
    bool checkEnergy()
    {
        bool canDeploy = false;
        int cost = (launchingCount + 1) * launchingCost;

        if (abattleControl.getCurrentEnergy() > cost)
        {
            canDeploy = true;
        }

        return canDeploy;
    }

    /// <summary>
    /// The whole queue is paid for in one deduction at launch time.
    /// </summary>
    void deductEnergy()
    {
        int toDeduct = launchingCost * launchingCount;
        abattleControl.DeductCurrentEnergy(toDeduct);

    }

    /// <summary>
    /// The target is set before LaunchWeapon so the weapon fires at intendedPos; afterwards the
    /// camera returns home.
    /// </summary>
    void MissileLaunching()
    {

        if (selectedMissileSilo == null)
        {
            CancelAttack();
            return;
        }

        _bld_offensive CurrentOffensiveScript = selectedMissileSilo.GetComponent<_bld_offensive>();
        CurrentOffensiveScript.setTargetPos(intendedPos);
        CurrentOffensiveScript.LaunchWeapon();

        aNewCamToggle.backToFriendlyIsland();
    }

    void hideMissileGroup()
    {
        MissileLaunchingGroup.SetActive(false);
    }

    void hideMechLaunchingGroup()
    {
        MechLaunchingGroup.SetActive(false);
    }

    void showMissileGroup()
    {
        MissileLaunchingGroup.SetActive(true);
    }

    void showMechLaunchingGroup()
    {
        MechLaunchingGroup.SetActive(true);
    }

    /// <summary>
    /// Only one cursor exists at a time. The prefab is loaded through Resources, and its TargetPos
    /// tag is the one getTargetConfirmation matches and getAttackPosition skips.
    /// </summary>
    void instanceTargetPosModel()
    {
        if (targePosModel != null)
        {
            Object.Destroy(targePosModel);
        }

        string path = "ArtAsset/ScnProp/pfb_attackcursor";
        string targetTag = "TargetPos";
        targePosModel = Object.Instantiate(Resources.Load(path)) as GameObject;
        targePosModel.transform.position = intendedPos;
        targePosModel.tag = targetTag;
    }

    void getSiloThumbnail()
    {
        if (selectedMissileSilo == null)
        {
            CancelAttack();
            return;
        }

        MissileThb.texture = selectedMissileSilo.GetComponent<_bld_offensive>().getThumbnail();
    }

    /// <summary>
    /// Copies the mech thumbnail of the newest queued bay into the slot with the same index.
    /// </summary>
    void fillMechThumbnail()
    {
        Texture athumb = LaunchingMbay[launchingCount - 1].GetComponent<_bld_Mechbay>().MECH.GetComponent<_mech_behavior>().MechThumbnail;
        MechThumbnails[launchingCount - 1].texture = athumb;
    }

    /// <summary>
    /// Exact match against the queued destinations; picks snap to tile origins, so picking the same
    /// tile twice gives equal vectors.
    /// </summary>
    bool PositionIsNew()
    {
        bool positionIsOk = true;
        if (DeployPosition.Contains(intendedPos))
        {
            positionIsOk = false;
        }

        return positionIsOk;
    }

    /// <summary>
    /// Gives the newest bay its destination and clears CanThisBuildLaunch, so the building branch
    /// of getLaunchbleMbay no longer offers that bay.
    /// </summary>
    void setDeployPosition()
    {
        int order = launchingCount - 1;
        _bld_Mechbay aBldHolder = LaunchingMbay[order].GetComponent<_bld_Mechbay>();
        aBldHolder.setLaunchDesPos(intendedPos);
        aBldHolder.CanThisBuildLaunch = false;
    }

    /// <summary>
    /// Restores each queued bay's launch flag and sets its mech to Idling; the list itself is kept,
    /// so this must run before CancelAttack replaces it.
    /// </summary>
    public void cancelMechLaunch()
    {

        foreach (GameObject amechbayobj in LaunchingMbay)
        {
            if (amechbayobj != null)
            {
                _bld_Mechbay aMbayscript = amechbayobj.GetComponent<_bld_Mechbay>();
                aMbayscript.CanThisBuildLaunch = true;
                aMbayscript.MECH.GetComponent<_mech_behavior>().MECHSTATUS = MechStatus.Idling;
            }
        }
    }

    /// <summary>
    /// aMechMonitor is used without a check, so setMonitor must have been called first; IndexOf
    /// maps each bay to its destination in the parallel list.
    /// </summary>
    void launchMech()
    {
        anewTile.HideAllTiles();
        aMechMonitor.setLaunchingCount(launchingCount);
        foreach (GameObject amechbayobj in LaunchingMbay)
        {
            if (amechbayobj != null)
            {
                _bld_Mechbay aMbayscript = amechbayobj.GetComponent<_bld_Mechbay>();
                aMbayscript.LaunchMech();
                
                int currentPosition = LaunchingMbay.IndexOf(amechbayobj);
                TrackablePos = DeployPosition[currentPosition];
            }
        }
        // After launching, the queue cost is deducted and the AI is flagged as under attack until
        // EndOfAttack clears the flag; _ai_behavior must sit on the battle control's object.
        deductEnergy();

        //update AI
        abattleControl.gameObject.GetComponent<_ai_behavior>().isAIUnderAttack = true;
        btn_btmMech.color = new Color(0.5f, 0.5f, 0.5f, 0.15f);
        aNewCamToggle.backToFriendlyIsland();
    }

    /// <summary>
    /// Starting to track aborts any attack selection still in progress.
    /// </summary>
    public void StartingTracking()
    {
        if (currentOffensiveType != OffensvieType.none)
        {
            cancelMechLaunch();
            CancelAttack();
            anewTile.HideAllTiles();
        }

        btn_track.enabled = true;
        canTrack =  true;
    }

    public void StopTracking()
    {
        btn_track.enabled = false;
        canTrack = false;
    }

    public void EndOfAttack()
    {
        abattleControl.GetComponent<_ai_behavior>().isAIUnderAttack = false;
    }

    public void setMonitor(OffensiveMonitor amonitor)
    {
        aMechMonitor = amonitor;
    }

    /// <summary>
    /// The single reset path for both flows. It re-enables the launch flag on queued bays but
    /// leaves mech status alone, and it replaces the queue lists with new ones.
    /// </summary>
    public void CancelAttack()
    {
        if (selectedMissileSilo != null)
            selectedMissileSilo.GetComponent<_bld_offensive>().CancelFire();
        selectedMissileSilo = null;
        currentMbay = null;

        hideMissileGroup();
        hideMechLaunchingGroup();
        MissileAttackPhase = OffensivePhase.none;
        MechAttackPhase = OffensivePhase.none;
        anewTile.HideAllTiles();
        
        if (targePosModel != null)
            Object.Destroy(targePosModel);
        
        //reset
        MissileThb.texture = null;
        currentOffensiveType = OffensvieType.none;
        chg_currentOffensiveType = OffensvieType.none;        
        launchingCount = 0;

        foreach (GUITexture atexture in MechThumbnails)
        {
            atexture.texture = null;
        }
        
        foreach(GameObject amby in LaunchingMbay)
        {
            if (amby != null)
            {
                amby.GetComponent<_bld_Mechbay>().CanThisBuildLaunch = true;
            }                
        }        
        LaunchingMbay = new List<GameObject>();
        DeployPosition = new List<Vector3>();

        anIngameMsg.ClearText();

        // The zero vector stands for "no target" until the next pick.
        intendedPos = new Vector3(0f, 0f, 0f);
    }
}
