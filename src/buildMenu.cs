/*
 * Runs the in-battle build menu. initbldMenu finds the menu's GUI elements by name, and
 * bldMenuOperation is then called with each click position. It compares each state field with its
 * chg_ copy to find changes in menu mode, category and selected thumbnail since the last call, and
 * only then rebuilds the thumbnails, selection frame and cost text. Clicks outside the menu and
 * camera pad go to PickPosition: a hit on a buildable tile or mechbay places a preview through
 * BuildCreation, and a later click on that preview deducts material and builds. hideBldMenu resets
 * all of this state and cancels any preview.
 */
using UnityEngine;
using System.Collections.Generic;

public class buildMenu 
{
	/// <summary>
	/// Set only through BuildingOrMech; chg_abldMenu holds the value seen by the last
	/// bldMenuOperation call, so a mismatch there means the mode changed.
	/// </summary>
	private Battle_BldMenu_Status abldMenu;
	private Battle_BldMenu_Status chg_abldMenu;
	/// <summary>
	/// Each chg_ field is the last-seen copy of the field above it; bldMenuOperation acts when the
	/// two differ and then syncs them.
	/// </summary>
	private MechTypeList currentMechType;
	private MechTypeList chg_currentMechType;
	private Battle_BuildingTypeList currentBldType;
	private Battle_BuildingTypeList chg_currentBldType;
		
	private GameObject buildMenuGroup;
	/// <summary>
	/// Filled in child order from GetComponentsInChildren, as is SelectionFrame; selectedIndex
	/// indexes both lists and the unit list of the current type, so slot i must line up across all
	/// three.
	/// </summary>
	private List<GUITexture> Thumbnails;
	private List<GUITexture> SelectionFrame;
	private GUITexture btn_bldType_Offensive;
	private GUITexture btn_bldTyps_Defensive;
	private GUITexture btn_bldTyps_Generator;
	private GUITexture btn_bldTyps_Storage;
	private GUITexture btn_mechTyps_Scout;
	private GUITexture btn_mechTyps_Assault;
	private GUITexture btn_mechTyps_Siege;	
	private GUITexture btn_cancelBldMenu;
	private GUIText bldDescriptionText;
	private GUIText unitCost;
	private GUIText unitBuildTime;	
	private GUITexture DescriptionFrame;
	private dataManager adatamanager;
	
	private BuildCreation aBuildCreation;
	private PickPosition apicker;
	private soundPlayer btnSound;
	private CameraToggle aCamToggle;
	private TilePlacement aTileplacement;
	private buildingToggles aBldtoggle;
	private InGameMsgs aInGameMsg;
	private _battleCtrl_mk2 currentBattleCtrl;
	
	private int selectedIndex;
	/// <summary>
	/// Index the current preview was made for; -1 matches no index, so the next details call
	/// replaces the preview.
	/// </summary>
	private int chg_selectedIndex;
	private int currentCost;
	/// <summary>
	/// True from placing a preview until it is built or the menu is hidden; the details methods
	/// swap the preview only while it is set.
	/// </summary>
	private bool hasTmpModel;
	
	/// <summary>
	/// Screen areas whose clicks never reach the world picker.
	/// </summary>
	private guiareatest bldMnuArea;
	private guiareatest camPadArea;
	
	/// <summary>
	/// Must run before bldMenuOperation. It looks up the scene objects btlScnCtrl and
	/// SoundSource_button by name, and ends hidden with mode None.
	/// </summary>
	public void initbldMenu(_battleGUIPlacement aplacement,dataManager amanager,CameraToggle acam,TilePlacement atile,buildingToggles abld,InGameMsgs aingamemsg)
	{
		buildMenuGroup = aplacement.getBuildmenuGroup();
		selectedIndex  = 0;
		adatamanager = amanager;
		GUIElement[] listers = buildMenuGroup.GetComponentsInChildren<GUIElement>();
		Thumbnails = new List<GUITexture> ();
		SelectionFrame = new List<GUITexture> ();
		
		// Names match exactly except thumbnails and selection frames, which match by substring; a
		// named child of the wrong type is stored as null by the as cast.
		foreach (GUIElement alister in listers)
		{
			/*retrieve the buttons in the build menu*/
			if(alister.name=="btn_building_cancel")btn_cancelBldMenu = alister as GUITexture;
			if(alister.name.Contains("bld_thumbnail"))Thumbnails.Add(alister as GUITexture);
			if(alister.name=="btn_building_offensive")btn_bldType_Offensive = alister as GUITexture;
			if(alister.name=="btn_building_Denfensive")btn_bldTyps_Defensive = alister as GUITexture;
			if(alister.name=="btn_building_generator")btn_bldTyps_Generator = alister as GUITexture;
			if(alister.name=="btn_building_storage")btn_bldTyps_Storage = alister as GUITexture;
			if(alister.name=="btn_mech_scoutmech")btn_mechTyps_Scout = alister as GUITexture;
			if(alister.name=="btn_mech_assultmech")btn_mechTyps_Assault = alister as GUITexture;
			if(alister.name=="btn_mech_siegemech")btn_mechTyps_Siege = alister as GUITexture;
			if(alister.name=="build_buildcost")unitCost = alister as GUIText;
			if(alister.name=="build_buildtime")unitBuildTime = alister as GUIText;
			if(alister.name=="buildingDescriptionFrame")DescriptionFrame = alister as GUITexture;
			if(alister.name=="buildingDescriptionText")bldDescriptionText = alister as GUIText;
			
			if(alister.name.Contains("thumbnailSelection"))SelectionFrame.Add(alister as GUITexture);
		}
	   currentBattleCtrl = GameObject.Find("btlScnCtrl").GetComponent<_battleCtrl_mk2>();
		
		btnSound = new soundPlayer();
		btnSound.assignSource(GameObject.Find("SoundSource_button").GetComponent<AudioSource>());
		
		aBuildCreation = new BuildCreation();		
		aBuildCreation.initBldCreation(amanager);
		
		apicker = new PickPosition();
		
		bldMnuArea = aplacement.getBldmnuRect();
		camPadArea = aplacement.getCamPadControlArea();
		
		aCamToggle = acam;
		aTileplacement = atile;
		
		aBldtoggle = abld;
		aInGameMsg = aingamemsg;
		abldMenu = Battle_BldMenu_Status.None;
		// With both equal, the first bldMenuOperation sees no mode change until BuildingOrMech is
		// assigned.
		chg_abldMenu = abldMenu;
		
		hideBldMenu();
	}
	
	
	/// <summary>
	/// Order per click: mode change, cancel, category buttons, world picking, then thumbnail hits.
	/// </summary>
	public void bldMenuOperation(Vector3 apos)
	{
		// Example for None to Building: hideBldMenu sets both building types to None,
		// showCreateBuildingMenu sets Offensive, and getBldDetails reads index 0 of the Offensive
		// list. chg_currentBldType is still None, so the category block below fires in the same
		// call and reloads thumbnails and details.
		if(chg_abldMenu!=abldMenu)
		{
			chg_abldMenu = abldMenu;
			
			// Highlights the first button of each row, matching the Offensive and Scout defaults
			// the show methods set.
			OffensiveFade();
			ScoutFade();
			
			hideBldMenu();
			
			if(abldMenu!=Battle_BldMenu_Status.None)
			{
				selectedIndex = 0;
				setSelectionFrame();
			}
			
			if(abldMenu==Battle_BldMenu_Status.Building)
			{
				showCreateBuildingMenu();
				getBldDetails();
			}
				
			if(abldMenu==Battle_BldMenu_Status.Mech)
			{
				showCreateMechMenu();
				getMechDetails();
			}
				
		}//end if
		
		if(abldMenu==Battle_BldMenu_Status.None)return;
		
		// Only the mode changes here; the None check near the end of this call hides the menu in
		// the same click.
		if(btn_cancelBldMenu.HitTest(apos))
		{
			BuildingOrMech = Battle_BldMenu_Status.None;
			
		}//end if
		
		if(abldMenu==Battle_BldMenu_Status.Building)
		{
			if(btn_bldType_Offensive.HitTest(apos))
			{
				currentBldType = Battle_BuildingTypeList.Offensive;
				playbtnSound();
				OffensiveFade();
			}
			if(btn_bldTyps_Defensive.HitTest(apos))
			{
				currentBldType = Battle_BuildingTypeList.Defensive;
				playbtnSound();
				DefensiveFade();
			}
			if(btn_bldTyps_Generator.HitTest(apos))
			{
				currentBldType = Battle_BuildingTypeList.Generator;
				playbtnSound();
				GeneratorFade();
			}
			if(btn_bldTyps_Storage.HitTest(apos))
			{
				currentBldType = Battle_BuildingTypeList.Storage;
				playbtnSound();
				StorageFade();
			}
			
			// In Mech mode hideBldMenu leaves both mech types at Scout, so the matching block does
			// not fire on opening; showCreateMechMenu loads the thumbnails itself.
			if(chg_currentBldType!=currentBldType)
			{
				chg_currentBldType = currentBldType;
				selectedIndex = 0;
				// No index matches, so a placed preview is replaced by the new category's first.
				chg_selectedIndex = -1;
				setSelectionFrame();
				
				getBuildingThumbnails();
				getBldDetails();
			}
			bool iscamPadON = currentBattleCtrl.isCameraPadOn();
			bool MouseInCamPad = false;
			// The camera pad area blocks clicks only while the pad is on.
			if(iscamPadON)MouseInCamPad = camPadArea.isInArea(apos);
			
			if(!bldMnuArea.isInArea(apos) && !MouseInCamPad)
			{
				// Returning after placing a preview keeps the same click from also confirming it.
				bool HitBuildable = apicker.getBuildablePosition(apos,aCamToggle.getCurrentCamera());
			
				if(HitBuildable)
				{ 
					createTmpBuilding();
					hasTmpModel = true;
					return;
				}
				
				// A click on the placed preview builds, then the tiles are redrawn from the
				// current friendly building positions.
				bool clickedBuilding = apicker.getTmpBldPosition(apos,aCamToggle.getCurrentCamera());
			
				if(clickedBuilding)
				{
					createBuilding();		
					aTileplacement.HideAllTiles();
					aTileplacement.showBuildableTile(aBldtoggle.getFriendlyUnbuildablePosition());
				}
			}
		}//end if
		
		
		
		if(abldMenu==Battle_BldMenu_Status.Mech)
		{
			if(btn_mechTyps_Scout.HitTest(apos))
			{
				currentMechType = MechTypeList.Scout;
				playbtnSound();
				ScoutFade();
			}
			if(btn_mechTyps_Assault.HitTest(apos))
			{
				currentMechType = MechTypeList.Assult;
				playbtnSound();
				AssaultFade();
			}
			if(btn_mechTyps_Siege.HitTest(apos))
			{
				currentMechType = MechTypeList.Siege;
				playbtnSound();
				SiegeFade();
			}
				
			if(chg_currentMechType!=currentMechType)
			{
				chg_currentMechType = currentMechType;
				selectedIndex = 0;
				chg_selectedIndex = -1;
				setSelectionFrame();
				getMechThumbnails();
				getMechDetails();
			}
				
			
			bool iscamPadON = currentBattleCtrl.isCameraPadOn();
			bool MouseInCamPad=false;
			if(iscamPadON)MouseInCamPad=camPadArea.isInArea(apos);
			
			
			if(!bldMnuArea.isInArea(apos) && !MouseInCamPad)
			{
				bool HitBuildable = apicker.getBuildableMbay(apos,aCamToggle.getCurrentCamera());
				
				
				if(HitBuildable)
				{ 
					createTmpMech();
					hasTmpModel = true;
					return;
				}
				
				// ShowAllBuildableMechbay must run first, because it fills the list
				// getCurrentBuildingPositions returns.
				bool clickedBuilding = apicker.getTmpBldPosition(apos,aCamToggle.getCurrentCamera());
			
				if(clickedBuilding)
				{
					createMech();
					aTileplacement.HideAllTiles();
					aBldtoggle.ShowAllBuildableMechbay();
					aTileplacement.showBuildableMechbayTile(aBldtoggle.getCurrentBuildingPositions());
				}
			}
		}//end if
		
		
		
		
		if(abldMenu==Battle_BldMenu_Status.None)
		{
			hideBldMenu();
		}//end if		
		
		// A slot with no texture keeps the previous index; with three units, clicking the fourth
		// slot leaves selectedIndex unchanged.
		foreach (GUITexture athls in Thumbnails)
		{
			if(athls.HitTest(apos))
			{
				int backup = selectedIndex;
				selectedIndex = Thumbnails.IndexOf(athls);
				/*backup system to deal with the invisible button
				 */
				if(Thumbnails[selectedIndex].texture == null)selectedIndex = backup;
				
				setSelectionFrame();
				if(abldMenu==Battle_BldMenu_Status.Building)getBldDetails();
				if(abldMenu==Battle_BldMenu_Status.Mech)getMechDetails();
			}
		}//end for
		
		
	}
	
	/// <summary>
	/// The setter only stores the mode; the next bldMenuOperation call applies it.
	/// </summary>
	public Battle_BldMenu_Status BuildingOrMech
	{
		set{abldMenu = value;}
		get{return abldMenu;}
	}
	
	/// <summary>
	/// Hides without changing the mode, so bldMenuOperation sees no mode change and does not reopen
	/// the group.
	/// </summary>
	public void closeBldMenu()
	{
		hideBldMenu();	
	}
	
	
	
	private void fadeMech()
	{
		// Same colour the *Fade methods give unselected buttons; RGB stays 0.5, only alpha
		// differs.
		Vector4 hide = new Vector4(0.5f,0.5f,0.5f,0.15f);
		
		btn_mechTyps_Scout.color = hide;
		btn_mechTyps_Assault.color = hide;
		btn_mechTyps_Siege.color = hide;
	}
	
	/*mech button animation*/
	private void ScoutFade()
	{
		// Each *Fade method shows one button at alpha 0.5 and dims the others in its row to 0.15.
		Vector4 show = new Vector4(0.5f,0.5f,0.5f,0.5f);
		Vector4 hide = new Vector4(0.5f,0.5f,0.5f,0.15f);
		
		btn_mechTyps_Scout.color = show;
		btn_mechTyps_Assault.color = hide;
		btn_mechTyps_Siege.color = hide;
	}
	
	private void AssaultFade()
	{
		Vector4 show = new Vector4(0.5f,0.5f,0.5f,0.5f);
		Vector4 hide = new Vector4(0.5f,0.5f,0.5f,0.15f);
		
		btn_mechTyps_Scout.color = hide;
		btn_mechTyps_Assault.color = show;
		btn_mechTyps_Siege.color = hide;
	}
	
	private void SiegeFade()
	{
		Vector4 show = new Vector4(0.5f,0.5f,0.5f,0.5f);
		Vector4 hide = new Vector4(0.5f,0.5f,0.5f,0.15f);
		
		btn_mechTyps_Scout.color = hide;
		btn_mechTyps_Assault.color = hide;
		btn_mechTyps_Siege.color = show;
	}
	
	/*Building button Animation*/
	private void fadeBuilding()
	{
		Vector4 hide = new Vector4(0.5f,0.5f,0.5f,0.15f);
		
		btn_bldType_Offensive.color = hide;
		btn_bldTyps_Defensive.color = hide;
		btn_bldTyps_Generator.color = hide;
		btn_bldTyps_Storage.color = hide;
	}
	private void OffensiveFade()
	{
		Vector4 show = new Vector4(0.5f,0.5f,0.5f,0.5f);
		Vector4 hide = new Vector4(0.5f,0.5f,0.5f,0.15f);
		
		btn_bldType_Offensive.color = show;
		btn_bldTyps_Defensive.color = hide;
		btn_bldTyps_Generator.color = hide;
		btn_bldTyps_Storage.color = hide;
	}
	
	private void DefensiveFade()
	{
		Vector4 show = new Vector4(0.5f,0.5f,0.5f,0.5f);
		Vector4 hide = new Vector4(0.5f,0.5f,0.5f,0.15f);
		
		btn_bldType_Offensive.color = hide;
		btn_bldTyps_Defensive.color = show;
		btn_bldTyps_Generator.color = hide;
		btn_bldTyps_Storage.color = hide;
	}
	
	private void GeneratorFade()
	{
		Vector4 show = new Vector4(0.5f,0.5f,0.5f,0.5f);
		Vector4 hide = new Vector4(0.5f,0.5f,0.5f,0.15f);
		
		btn_bldType_Offensive.color = hide;
		btn_bldTyps_Defensive.color = hide;
		btn_bldTyps_Generator.color = show;
		btn_bldTyps_Storage.color = hide;
	}
	private void StorageFade()
	{
		Vector4 show = new Vector4(0.5f,0.5f,0.5f,0.5f);
		Vector4 hide = new Vector4(0.5f,0.5f,0.5f,0.15f);
		
		btn_bldType_Offensive.color = hide;
		btn_bldTyps_Defensive.color = hide;
		btn_bldTyps_Generator.color = hide;
		btn_bldTyps_Storage.color = show;
	}
	
	private void playbtnSound()
	{
		// Button sound plays only when the FX sound setting is on.
		if(!adatamanager.checkFXSoundSetting())return;
		btnSound.playAudio();
	}
	
	/*Building creation related*/
	private void getBldDetails()
	{
		// Sets currentCost, which createBuilding deducts later, so details must be read before a
		// build is confirmed.
		List<BuildingInfo> bldlist;
		bldlist = aBuildCreation.getBuildingOfType(currentBldType);
	    BuildingInfo theBld = bldlist[selectedIndex];
		
		bldDescriptionText.text = theBld.BuildingDescription;
		unitCost.text = "Cost: "+theBld.BuildingCost.ToString ();
		currentCost = theBld.BuildingCost;
		unitBuildTime.text = "Build Time: "+theBld.BuildingbuildTime.ToString();
		
		// True after a thumbnail click or a category change while a preview exists, so the preview
		// follows the selection.
		if(chg_selectedIndex!=selectedIndex && hasTmpModel)
		{
			chg_selectedIndex=selectedIndex;
			aBuildCreation.createTmpBuilding(theBld,apicker.getPickedPosition());
		}
		
	}
	
	/*Mech creation related*/
	private void getMechDetails()
	{
		
		List<MechInfo> mechlist;
		mechlist = aBuildCreation.getMechOfType(currentMechType);
		// An empty type shows zero text and returns before indexing the list.
		if(mechlist.Count==0)
		{
			unitCost.text = "Cost: 0";
			unitBuildTime.text = "Build Time: 0";
			return;
		}
		
		MechInfo theMech = mechlist[selectedIndex];
		
		unitCost.text = "Cost: "+theMech.MechCost.ToString ();
		currentCost = theMech.MechCost;
		unitBuildTime.text = "Build Time: "+theMech.MechBuildingTime.ToString();
		
		if(chg_selectedIndex!=selectedIndex &&  hasTmpModel && hasTmpModel)
		{
			chg_selectedIndex=selectedIndex;
			
			GameObject bld = apicker.getSelectedBuilding();
			// A mechbay destroyed since it was picked closes the menu, as in createTmpMech.
			if(bld==null)
			{
				hideBldMenu();
				return;
			}
			// Mech previews stand at the selected mechbay's spawn point, not at the clicked
			// position.
			Vector3 apos = bld.GetComponent<_bld_Mechbay>().getSpawnPoint().position;
			
			aBuildCreation.createTempMech(theMech,apos);
		}
		
	}
	
	private bool checkCost()
	{
		return currentBattleCtrl.DeductCurrentMaterial(currentCost);
	}
	
	/// <summary>
	/// Records chg_selectedIndex so getMechDetails does not recreate the same preview.
	/// </summary>
	private void createTmpMech()
	{
		aInGameMsg.ConfirmLoaction();
		
		List<MechInfo> mechlist;
		mechlist = aBuildCreation.getMechOfType(currentMechType);
		// A type with no unlocked mech has nothing to preview.
		if(mechlist.Count==0)return;
		
		GameObject bld = apicker.getSelectedBuilding();
		if(bld==null)
		{
			hideBldMenu();
			return;
		}
		Vector3 apos = bld.GetComponent<_bld_Mechbay>().getSpawnPoint().position;
		
		MechInfo theMech = mechlist[selectedIndex];
		aBuildCreation.createTempMech(theMech,apos);
		chg_selectedIndex = selectedIndex;
	}
	
	private void createMech()
	{
		// Checks run before deduction, so no material is spent when there is no mechbay or no mech
		// of this type.
		if(apicker.getSelectedBuilding()==null)
		{
			hideBldMenu();
			return;	
		}
		
		// A preview kept from another type may be confirmed while this type has no unlocked mech.
		if(aBuildCreation.getMechOfType(currentMechType).Count==0)return;
		// Deducts currentCost from the last getMechDetails call; on failure the preview stays and
		// hasTmpModel remains true.
		bool enoughMaterial = currentBattleCtrl.DeductCurrentMaterial(currentCost);
		if(!enoughMaterial)
		{
			aInGameMsg.InsufficientMaterial();
			return;
		}
		
		aInGameMsg.BeginMech();
		
		List<MechInfo> mechlist;
		mechlist = aBuildCreation.getMechOfType(currentMechType);
		MechInfo theMech = mechlist[selectedIndex];
		
		/*send the mech to pick a spawnpoint*/
		
		Transform theTarget = apicker.getSelectedBuilding().transform;
		
		/*Check if the mech is being built on a deleted base*/
		if(theTarget.gameObject==null)hideBldMenu();
		
		aBuildCreation.createMech(theMech,theTarget);
		// Cleared so the next world click must place a new preview before building again.
		hasTmpModel = false;
	}
	
	
	
	private void createTmpBuilding()
	{
		// The building preview goes at the position the picker stored on the buildable hit.
		aInGameMsg.ConfirmLoaction();
		
		List<BuildingInfo> bldlist;
		bldlist = aBuildCreation.getBuildingOfType(currentBldType);
		BuildingInfo theBld = bldlist[selectedIndex];
		aBuildCreation.createTmpBuilding(theBld,apicker.getPickedPosition());
		chg_selectedIndex = selectedIndex;
		
	}
	
	private void createBuilding()
	{
		// Deducts currentCost first; on failure the preview stays and hasTmpModel remains true.
		bool enoughMaterial = currentBattleCtrl.DeductCurrentMaterial(currentCost);
		if(!enoughMaterial)
		{
			aInGameMsg.InsufficientMaterial();
			return;
		}
		
		
		aInGameMsg.BeginBuilding();
		
		List<BuildingInfo> bldlist;
		bldlist = aBuildCreation.getBuildingOfType(currentBldType);
		BuildingInfo theBld = bldlist[selectedIndex];
		aBuildCreation.createBuilding(theBld);
		hasTmpModel = false;
	}
	
	/*shows the Menu*/
	private void showCreateBuildingMenu()
	{
		// Shows the building row, hides the mech row, and resets the category to Offensive with
		// its thumbnails.
		buildMenuGroup.SetActive(true);
		
		btn_mechTyps_Assault.gameObject.SetActive(false);
		btn_mechTyps_Scout.gameObject.SetActive(false);
		btn_mechTyps_Siege.gameObject.SetActive(false);
		
		btn_bldType_Offensive.gameObject.SetActive(true);
		btn_bldTyps_Storage.gameObject.SetActive(true);
		btn_bldTyps_Defensive.gameObject.SetActive(true);
		btn_bldTyps_Generator.gameObject.SetActive(true);
		
		DescriptionFrame.gameObject.SetActive(true);
		bldDescriptionText.gameObject.SetActive(true);
		
		currentBldType = Battle_BuildingTypeList.Offensive;
		
		getBuildingThumbnails();
		
	}
	
	private void getBuildingThumbnails()
	{
		List<Texture> bldthb = aBuildCreation.getBuildingThb(currentBldType);
		
		// All slots are cleared first, so slots past the list count stay empty and the thumbnail
		// loop ignores them.
		foreach (GUITexture athb in Thumbnails)
		{
			athb.texture = null;
		}
		 
		for(int i=0;i<bldthb.Count;i++)
		{
			Thumbnails[i].texture = bldthb[i];
		}
		
	}
	
	private void getMechThumbnails()
	{
		// Same fill as getBuildingThumbnails, using the mech list of the current type.
		List<Texture> mechthb = aBuildCreation.getMechOfTypeThb(currentMechType);
		
		foreach (GUITexture athb in Thumbnails)
		{
			athb.texture = null;
		}
		 
		for(int i=0;i<mechthb.Count;i++)
		{
			Thumbnails[i].texture = mechthb[i];
		}
	}
	
	
	private void showCreateMechMenu()
	{
		buildMenuGroup.SetActive(true);
		
		btn_mechTyps_Assault.gameObject.SetActive(true);
		btn_mechTyps_Scout.gameObject.SetActive(true);
		btn_mechTyps_Siege.gameObject.SetActive(true);
			
		btn_bldType_Offensive.gameObject.SetActive(false);
		btn_bldTyps_Storage.gameObject.SetActive(false);
		btn_bldTyps_Defensive.gameObject.SetActive(false);
		btn_bldTyps_Generator.gameObject.SetActive(false);
		
		// The description frame and text are hidden, and getMechDetails never writes a
		// description.
		DescriptionFrame.gameObject.SetActive(false);
		bldDescriptionText.gameObject.SetActive(false);
	
		currentMechType = MechTypeList.Scout;
		getMechThumbnails();
		
	}
	
	private void setSelectionFrame()
	{
		// Exactly one frame, at selectedIndex, ends up enabled.
		foreach (GUITexture aframe in SelectionFrame)
		{
			aframe.enabled = false;
		}
		SelectionFrame[selectedIndex].enabled = true;
	}
	
	/*Hide the building menu*/
	private void hideBldMenu()
	{
		buildMenuGroup.SetActive(false);
			
		// Resets category, selection and preview; the mech type resets to Scout, so reopening in
		// Mech mode counts as no category change.
		currentBldType = Battle_BuildingTypeList.None;
		chg_currentBldType = Battle_BuildingTypeList.None;
		currentMechType = MechTypeList.Scout;
		chg_currentMechType = MechTypeList.Scout;
		selectedIndex  = 0;
		chg_selectedIndex = 0;
		
		foreach (GUITexture athb in Thumbnails)
		{
			athb.texture = null;
		}
		
		// Removes any placed preview and clears the message text, matching hasTmpModel set false
		// below.
		aBuildCreation.cancelBuild();
		aInGameMsg.ClearText();
		hasTmpModel = false;
	}
}
