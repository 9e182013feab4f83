/*
 * Sizes and positions every battle-screen GUITexture and GUIText in proportion to the current
 * screen size, and hands the elements out to other code. ArrangeGUIs first scans the scene's
 * Transforms and binds fields and lists by object name. It then sorts the lists by name and runs
 * one placement method per UI group. Each placement method reads an element's current pixelInset
 * to get its height-to-width ratio before overwriting it, so the original aspect is kept. Several
 * methods also record rects into guiareatest objects, which the getters expose alongside the
 * elements. Until ArrangeGUIs has run, every field and getter result is null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// With a 1024x768 screen as the running example, the numbers below trace each layout. The GUI
/// layer's y grows upward, so subtracting a height places an item lower on screen.
/// </summary>
public class _battleGUIPlacement
{
	/* General Buttons */
	GUITexture btn_bottomMenuToggle;
	GUITexture btn_buildBuilding;
	GUITexture btn_buildMech;
	GUITexture btn_attack;
	GUITexture btn_launchMech;

	/* Message Related */
	GUITexture InGameMsgBackground;	
	GUITexture btn_track;
	GUIText txt_IngameMessage;
	
	/* Toggle Cam Related */
	GUITexture btn_PlayerIsland;
	GUITexture btn_EnemyIsland;

	GUITexture btn_CamCtrl_toggle;
	
	GameObject grp_CameraToggle;

	/* Build Stuffs */
	GUITexture buildmenu_back;
	GUITexture btn_build_cancel;
	
	GUITexture btn_buildBld_Offensive;
	GUITexture btn_buildBld_Defensive;
	GUITexture btn_buildBld_Generator;
	GUITexture btn_buildBld_Storage;
	
	GUITexture btn_buildScoutMech;
	GUITexture btn_BuildAssultMech;
	GUITexture btn_BuildSiegeMech;

	GUITexture buildingDescriptionFrame;
	GUIText txt_buildTime;
	GUIText txt_buildCost;
	GUIText txt_buildingDescription;
	
	List<GUITexture> buildThumbnails;
	List<GUITexture> buildThumbnailsSelectionFrames;
	
	GameObject BuildMenuGroup;
	
	/* Material & Energy */
	GUITexture material_title;
	GUITexture energy_title;
	
	GUITexture material_bar;
	GUITexture energy_bar;
	
	GUITexture material_bar_back;
	GUITexture energy_bar_back;
	
	GUIText txt_material;
	GUIText txt_energy;	
	
	/* My Objective stuffs */
	GUITexture btn_ObjectiveToggle;		//Toggle show objective
	/// <summary>
	/// Panels are placed in sorted-name order, and each entry of Objectives is positioned against
	/// the panel at the same index.
	/// </summary>
	List<GUITexture> ObjectiveBack;		//The UI panels
	List<GUIText> Objectives;			//The objective items.
	
	GameObject grp_MissionObjective_all;
	
	/* Initial Stuffs */
	GUITexture initFrame;				//Initial frame
	/// <summary>
	/// Filled from every object whose name contains thb_commandcenter, and laid out left to right
	/// in that order by InitPlacement.
	/// </summary>
	List<GUITexture> thb_commandcenter; //current commandcenter image
	GUITexture btn_startmission;
	GameObject grp_initGroup;

	/* Attack UI Group */
	GUITexture attackframe;
	GUITexture attack_thbImage;
	GUITexture btn_cancelattack;
	
	GameObject grp_attackgrp;	
	
	/* Launch UI Group */
	List<GUITexture> launchThumbnails;
	GUITexture launchFrame;
	GUITexture btn_launch;
	GUITexture btn_cancelLaunch;
	GUIText txt_launchenergycost;
	GameObject grp_launch;

	/* Camera Control Pad */
	GUITexture CamCtrlFrame;
	GUITexture btn_CamCtrl_up;	
	GUITexture btn_CamCtrl_down;
	GUITexture btn_CamCtrl_left;
	GUITexture btn_CamCtrl_right;
	
	GUITexture btn_HitTest_Up;
	GUITexture btn_HitTest_Down;
	GUITexture btn_HitTest_Left;
	GUITexture btn_HitTest_Right;

	GUITexture trackcamFrame;
	
	/* Rects used during building process */
	guiareatest aguiarea;	
	guiareatest bldMenuarea;
	
	guiareatest camPadarea;
	
	guiareatest launchArea;
	guiareatest atkArea;
	
	guiareatest iniArea;
	
	/// <summary>
	/// Created fresh on each ArrangeGUIs call and otherwise only returned by getCurrentCollection.
	/// </summary>
	battleGUICollections aCollection;
	
	public _battleGUIPlacement()
	{}
	
	/// <summary>
	/// Lists and area objects are re-created here, so calling this again does not append to the
	/// results of an earlier call. It does, however, replace the objects that earlier getter
	/// results refer to.
	/// </summary>
	public void ArrangeGUIs()
	{
	// FindObjectsOfType returns only active objects, so every element must be active when this
	// runs. Otherwise its field stays null and the placement below dereferences null.
	Transform[] Guis = GameObject.FindObjectsOfType(typeof(Transform)) as Transform[];
	
	buildThumbnails = new List<GUITexture>();
	ObjectiveBack = new List<GUITexture>();
	Objectives = new List<GUIText>();
	thb_commandcenter = new List<GUITexture>();
	buildThumbnailsSelectionFrames = new List<GUITexture>();
	launchThumbnails = new List<GUITexture>();
	
	aguiarea = new guiareatest();
	bldMenuarea = new guiareatest();
	camPadarea = new guiareatest();
	launchArea = new guiareatest();
	atkArea = new guiareatest();
		
	iniArea = new guiareatest();
	
	aCollection = new battleGUICollections();
	
	// Each test is a separate if rather than else-if, so one name can feed several fields. When
	// two objects share an exact name, the one later in the array wins.
	foreach (Transform g in Guis)
	{
		/* general battle ui stuffs */
		if (g.name == "btn_bldMenuExtend") btn_bottomMenuToggle = g.guiTexture;
		
		if (g.name == "btn_attack") btn_attack = g.guiTexture;
		if (g.name == "btn_buildBuilding") btn_buildBuilding = g.guiTexture;
		if (g.name == "btn_buildMech") btn_buildMech = g.guiTexture;
		if (g.name == "btn_launchMech") btn_launchMech = g.guiTexture;
		
		if (g.name == "ingame_msgBack") InGameMsgBackground = g.guiTexture;
		if (g.name == "txt_ingameMsg") {txt_IngameMessage = g.guiText;}
		
		if (g.name == "btn_track") btn_track = g.guiTexture;
		
		if ( g.name == "btn_toggleFriendlyIsland" ) btn_PlayerIsland = g.guiTexture;
		if ( g.name == "btn_toggleAIIsland" ) btn_EnemyIsland = g.guiTexture;
		
		if ( g.name == "gui_cameraToggle") grp_CameraToggle = g.gameObject;
		
		if ( g.name == "btn_camCtrl_toggle") btn_CamCtrl_toggle = g.guiTexture;
		
		if ( g.name == "btn_building_cancel" ) btn_build_cancel = g.guiTexture;
		
		if ( g.name == "buildmenu_back") buildmenu_back = g.guiTexture;
		
		// Contains is used here, so any name holding this text is collected. Numbering such as
		// bld_thumbnail1, bld_thumbnail2 is only ordered later by the sort.
		if ( g.name.Contains("bld_thumbnail") ) buildThumbnails.Add(g.guiTexture);
		if ( g.name == "btn_building_offensive" ) btn_buildBld_Offensive = g.guiTexture;
		if ( g.name == "btn_building_Denfensive" ) btn_buildBld_Defensive = g.guiTexture;
		if ( g.name == "btn_building_generator" ) btn_buildBld_Generator = g.guiTexture;
		if ( g.name == "btn_building_storage") btn_buildBld_Storage = g.guiTexture;
		
		if ( g.name == "btn_mech_scoutmech") btn_buildScoutMech = g.guiTexture;
		if ( g.name == "btn_mech_assultmech" ) btn_BuildAssultMech = g.guiTexture;
		if ( g.name == "btn_mech_siegemech") btn_BuildSiegeMech = g.guiTexture;
		
		if ( g.name == "build_buildcost" ) txt_buildCost = g.guiText;
		if ( g.name == "build_buildtime" ) txt_buildTime = g.guiText;
		if ( g.name == "gui_buildmenu" ) BuildMenuGroup = g.gameObject;
		
		if ( g.name == "buildingDescriptionFrame") buildingDescriptionFrame = g.guiTexture;
		
		if ( g.name == "buildingDescriptionText") txt_buildingDescription = g.guiText;
		
		// Selection frames are matched to buildThumbnails by index after both lists are sorted, so
		// this list needs at least as many entries.
		if ( g.name.Contains("thumbnailSelection")) buildThumbnailsSelectionFrames.Add(g.guiTexture);
			
		///////////////////////////////
		/* Material & Energy */
		if ( g.name == "gui_materialBar") material_bar = g.guiTexture;
		if ( g.name == "gui_Material") material_title = g.guiTexture;
		if ( g.name == "gui_EnergyBar") energy_bar = g.guiTexture;
		if ( g.name == "gui_Energy") energy_title = g.guiTexture;
		
		if ( g.name == "gui_Energybarback") energy_bar_back = g.guiTexture;
		if ( g.name == "gui_materialbarback") material_bar_back = g.guiTexture;
		
		if ( g.name == "txt_EnergyAmount" ) txt_energy = g.guiText;
		if ( g.name == "txt_MaterialAmount" ) txt_material = g.guiText;	
		/* Material & Energy */
		
		
		///////////////////////////////
		/* Objective stuffs */
		if ( g.name == "btn_ObjectiveToggle" ) btn_ObjectiveToggle = g.guiTexture;
		if ( g.name.Contains("objective_back") ) ObjectiveBack.Add(g.guiTexture);
		if ( g.name.Contains("objectives_text")) Objectives.Add(g.guiText);
		if ( g.name == "gui_missionobjective") grp_MissionObjective_all = g.gameObject;
		
		//Initial Stuffs
		if ( g.name == "gui_intMission") grp_initGroup = g.gameObject;
		if ( g.name == "btn_startMission" ) btn_startmission = g.guiTexture;
		if ( g.name.Contains("thb_commandcenter")) thb_commandcenter.Add(g.guiTexture);
		if ( g.name == "commandcenter_frame") initFrame = g.guiTexture;
		
		/* Attack UI Group */
		if ( g.name == "attackthb_frame") attackframe = g.guiTexture;
		if ( g.name == "attackbld_thb") attack_thbImage = g.guiTexture;
		if ( g.name == "btn_cancelattack") btn_cancelattack = g.guiTexture;
		if ( g.name == "gui_attack") grp_attackgrp = g.gameObject;
		
		/* launch ui group */
		if ( g.name == "btn_cancellaunch") btn_cancelLaunch = g.guiTexture;
		if ( g.name == "btn_launch") btn_launch = g.guiTexture;
		if ( g.name.Contains("launchgrp")) launchThumbnails.Add(g.guiTexture);
		if ( g.name == "launchingGroup") launchFrame = g.guiTexture;
		if ( g.name == "gui_launchgroup") grp_launch = g.gameObject;
		if ( g.name == "gui_energycost") txt_launchenergycost = g.guiText;
		
		/* camera control */
		if ( g.name == "cam_ctrl_frame") CamCtrlFrame = g.guiTexture;
		if ( g.name == "btn_camCtrl_left")btn_CamCtrl_left = g.guiTexture;
		if ( g.name == "btn_camCtrl_right")btn_CamCtrl_right = g.guiTexture;
		if ( g.name == "btn_camCtrl_up") btn_CamCtrl_up = g.guiTexture;
		if ( g.name == "btn_camCtrl_down") btn_CamCtrl_down = g.guiTexture;
		
		if ( g.name == "btn_hitTest_Up") btn_HitTest_Up = g.guiTexture;
		if ( g.name == "btn_hitTest_Down") btn_HitTest_Down = g.guiTexture;
		if ( g.name == "btn_hitTest_Right") btn_HitTest_Right = g.guiTexture;
		if ( g.name == "btn_hitTest_Left") btn_HitTest_Left = g.guiTexture;
		
		/* Missile Tracking Cam Frame */
		if ( g.name == "missile_tracking_frame" ) trackcamFrame = g.guiTexture;
		}
		/////////////////////////////////////
		/* Process GUItexture/GUIText list first */
		ObjectiveBack.Sort(delegate(GUITexture x, GUITexture y) {return x.name.CompareTo(y.name);} );
		// Sorting must happen before placement because the placement loops assign positions by
		// list index. CompareTo is a string comparison, so objective_back10 sorts before
		// objective_back2.
		Objectives.Sort(delegate(GUIText x, GUIText y) {return x.name.CompareTo(y.name);} );
		
		buildThumbnails.Sort(delegate(GUITexture x, GUITexture y) {return x.name.CompareTo(y.name);} );
		thb_commandcenter.Sort(delegate(GUITexture x, GUITexture y) {return x.name.CompareTo(y.name);} );
		
		buildThumbnailsSelectionFrames.Sort(delegate(GUITexture x, GUITexture y) {return x.name.CompareTo(y.name);} );
		
		launchThumbnails.Sort(delegate(GUITexture x, GUITexture y) {return x.name.CompareTo(y.name);} );
		////////////////////////////
		
		bottomguiPlacement();
		// The placement calls only share screen size and their own fields. bottomguiPlacement and
		// CameraTogglePlacment both add rects to aguiarea, so their order sets the order of rects
		// recorded there.
		CameraTogglePlacment();
		
		MaterialEnergyPlacement();
		
		
		ObjectivePlacement();
		
		buildmenuPlacement();
		InitPlacement();
		AttackMnuPlacement();
		
		LaunchMenuPlacement();
		
		CamControlPadPlacement();
	}
	
	private void bottomguiPlacement()
	{
		//main ui tool container==========================================================
		float height2widthRatio0 = btn_bottomMenuToggle.pixelInset.height / btn_bottomMenuToggle.pixelInset.width;
		// The toggle is 2.5% of screen width wide. At 1024x768 it is 25.6 wide at (15.36, 11.52),
		// and with a square original inset it is also 25.6 tall.
		float iconwidth0 = Screen.width * 0.025f;							//IS
		float iconheight0 = iconwidth0 * height2widthRatio0;				//IS
		
		float startpositionX = Screen.width * 0.015f;		//IS
		float startpositionY = Screen.height * 0.015f;		//IS
		
		Rect newrect = new Rect(startpositionX, startpositionY, 
								iconwidth0, 
								iconheight0);
		
		btn_bottomMenuToggle.pixelInset = newrect;
		
		//build btn======================================
		float height2widthRatio = btn_buildBuilding.pixelInset.height / btn_buildBuilding.pixelInset.width;
		float iconwidth = Screen.width * 0.09f;		//IS		
		float iconheight = iconwidth * height2widthRatio;		//IS
		
		// Places the button row at 15% of the toggle's top edge: (11.52 + 25.6) * 0.15 = 5.568 at
		// 1024x768.
		float _startY = (startpositionY + iconheight0) * 0.15f;	//IS	//build btn startY
		// Buttons are 9% of width wide and spaced by their width plus 10 pixels. At 1024 that is
		// 92.16 wide with a 102.16 step.
		float gap = iconwidth + 10f;					//IS
		
		// Row starts at three times the toggle's x. At 1024 that puts the four buttons at x =
		// 46.08, 148.24, 250.4 and 352.56.
		btn_buildBuilding.pixelInset = new Rect(startpositionX * 3, 
												_startY, 
												iconwidth, 
												iconheight);
		
		// Each later button is chained from the previous button's already-assigned x, so the order
		// of these assignments matters.
		btn_buildMech.pixelInset = new Rect(btn_buildBuilding.pixelInset.x + gap,
												_startY,
												iconwidth,
												iconheight);
		
		btn_attack.pixelInset = new Rect(btn_buildMech.pixelInset.x + gap,
												_startY,
												iconwidth,
												iconheight);
		
		btn_launchMech.pixelInset = new Rect(btn_attack.pixelInset.x + gap,
												_startY,
												iconwidth,
												iconheight);
		
		
		// in game message background ==========================================
		float height2widthRatio2 = InGameMsgBackground.pixelInset.height / InGameMsgBackground.pixelInset.width;
		
		// Background height is fixed at a tenth of its width rather than taken from the ratio
		// above. At 1024 it is 512 by 51.2 starting at x 460.8.
		float bg_width = Screen.width * 0.5f;		//IS
		float bg_height = bg_width * 0.1f;			//IS
		float bg_startX = Screen.width * 0.45f;		//IS
		// Raises the message box half its height above the button row: 5.568 + 25.6 = 31.168 at
		// 1024x768.
		float bg_startY = _startY + bg_height * 0.5f;	//IS
		
		Rect newrect2 = new Rect(bg_startX, bg_startY, 
									bg_width, 
									bg_height);
		
		InGameMsgBackground.pixelInset = newrect2;
		
		//message fonts
		int gFontSize = Mathf.RoundToInt(Screen.width * 0.03f);
		// Text is offset 15 pixels in from the box's left edge and placed at its vertical middle,
		// (475.8, 56.768) at 1024x768, in a font of round(30.72) = 31.
		float pos_x = (bg_startX + 15);
		float pos_y = (bg_startY + bg_height * 0.5f);
		
		Vector2 newPos = new Vector2(pos_x, pos_y);
		
		txt_IngameMessage.fontSize = gFontSize;
		txt_IngameMessage.pixelOffset = newPos;
		
		//track btn===================================
		float height2widthRatio3 = btn_track.pixelInset.height / btn_track.pixelInset.width;
		float iconwidth2 = Screen.width * 0.07f;			//IS
		float iconheight2 = iconwidth2 * height2widthRatio3;//IS
		
		// Right-aligns the track button with the message box and sets it on the box's top edge. At
		// 1024x768 it is 71.68 wide at (901.12, 82.368).
		float _startX = bg_startX  + bg_width - iconwidth2;	//IS
		float _startY2 = bg_startY + bg_height;				//IS
		
		Rect newrect3 = new Rect(_startX, _startY2, iconwidth2, iconheight2);
		
		btn_track.pixelInset = newrect3;
		
		// Only the four action buttons from this method are recorded, not the toggle, message box
		// or track button.
		aguiarea.addRect(btn_buildBuilding.pixelInset);
		aguiarea.addRect(btn_buildMech.pixelInset);
		aguiarea.addRect(btn_attack.pixelInset);
		aguiarea.addRect(btn_launchMech.pixelInset);

	}
	
	private void CamControlPadPlacement()
	{
	// Frame is 20% of width wide at (35.84, 192) on a 1024x768 screen, with its height following
	// its original aspect.
	float r = CamCtrlFrame.pixelInset.height / CamCtrlFrame.pixelInset.width;
	float fwidth = Screen.width * 0.2f;
	float fheight = fwidth * r;
	
	float fPosX = Screen.width * 0.035f;
	float fPosY = Screen.height * 0.25f;
	
	CamCtrlFrame.pixelInset = new Rect(fPosX, fPosY, fwidth, fheight);
	
	float r2 = btn_CamCtrl_up.pixelInset.height / btn_CamCtrl_up.pixelInset.width;
	float btnwidth = Screen.width * 0.115f;
	float btnheight = btnwidth * r2;
	// Up and down share x, set 1.38 button widths in from the frame's right edge. Up sits 0.9
	// button heights below the frame top.
	float p1x = fPosX + fwidth - btnwidth * 1.38f;
	float p1y = fPosY + fheight - btnheight * 0.9f;
	
	// Down sits a further 0.9 button heights lower than up.
	float p2y = fPosY + fheight - btnheight * 1.8f;
	
	// Left's x scales the frame's right edge by 0.61, so at 1024 it is (35.84 + 204.8) * 0.61 -
	// 117.76 ≈ 29.03.
	float p3x = (fPosX+fwidth) * 0.61f - btnwidth;
	float p4x = fPosX+fwidth  - btnwidth * 0.96f;
	// Left and right share a height of 1.36 button heights below the frame top, between the up and
	// down rows.
	float pY2 = fPosY + fheight - btnheight * 0.5f * 2.72f;
	
	btn_CamCtrl_up.pixelInset = new Rect(p1x, p1y, btnwidth, btnheight);
	btn_CamCtrl_down.pixelInset = new Rect(p1x, p2y, btnwidth, btnheight);
	
	btn_CamCtrl_left.pixelInset = new Rect(p3x, pY2, btnwidth, btnheight);
	btn_CamCtrl_right.pixelInset = new Rect(p4x, pY2, btnwidth, btnheight);
	
	// Hit-test buttons are half the width of the visual buttons and are nudged inside them by
	// fractions of their own size.
	float r3 = btn_HitTest_Up.pixelInset.height / btn_HitTest_Up.pixelInset.width;
	float hitbtnw = btnwidth * 0.5f;
	float hitbtnh = hitbtnw * r3;
	
	float p5x = p1x + hitbtnw * 0.5f;
	float p5y = p1y + hitbtnh * 0.65f;
	
	float p6y = p2y + hitbtnh * 0.35f;
	
	float p7y = pY2 + hitbtnh * 0.5f;
	
	float p8x = p3x + hitbtnw * 0.35f;
	float p9x = p4x + hitbtnw * 0.65f;
	
	
	btn_HitTest_Up.pixelInset = new Rect(p5x, p5y, hitbtnw, hitbtnh);
	btn_HitTest_Down.pixelInset = new Rect(p5x, p6y, hitbtnw, hitbtnh);
	
	btn_HitTest_Left.pixelInset = new Rect(p8x, p7y, hitbtnw, hitbtnh);
	btn_HitTest_Right.pixelInset = new Rect(p9x, p7y, hitbtnw, hitbtnh);
	
	// Only the frame's rect is recorded, so the area covers whatever lies inside the frame.
	camPadarea.addRect(CamCtrlFrame.pixelInset);
	
	}
	
	
	private void CameraTogglePlacment()
	{
	//player button
	float fheight2width = btn_PlayerIsland.pixelInset.height / btn_PlayerIsland.pixelInset.width;
	// Three equal buttons 6% of width wide with 10-pixel gaps. At 1024 they sit at x 15.36, 86.8
	// and 158.24.
	float fbtn_width = Screen.width * 0.06f;
	float fbtn_height = fbtn_width * fheight2width;
	
	float bm_startX = Screen.width * 0.015f;
	float Eb_startX = bm_startX + fbtn_width + 10f;
	
	float camCtrl_btnStartX = Eb_startX + fbtn_width + 10f;
	
	// Places the row at 70% of screen height, 537.6 at 768.
	float fbtn_startY = Screen.height * (1 - 0.3f);
	
	btn_PlayerIsland.pixelInset = new Rect(bm_startX, fbtn_startY, fbtn_width, fbtn_height);
	btn_EnemyIsland.pixelInset = new Rect(Eb_startX, fbtn_startY, fbtn_width, fbtn_height);
	btn_CamCtrl_toggle.pixelInset = new Rect(camCtrl_btnStartX, fbtn_startY,fbtn_width, fbtn_height);
	
	aguiarea.addRect(btn_PlayerIsland.pixelInset);
	aguiarea.addRect(btn_EnemyIsland.pixelInset);
	aguiarea.addRect(btn_CamCtrl_toggle.pixelInset);
	}
	
	private void MaterialEnergyPlacement()
	{
	//material 
	float fheight_material2width = material_title.pixelInset.height / material_title.pixelInset.width;
	// Titles are 5% of width wide. The material title is at (10.24, 706.56) at 1024x768, and the
	// energy title sits its own height plus 15 pixels below it.
	float fwidth_material = Screen.width * 0.05f;
	float fheight_material = fwidth_material * fheight_material2width;
	
	
	float fstartx_material = Screen.width * 0.01f;
	float fstarty_material = Screen.height * 0.92f;
	
	material_title.pixelInset = new Rect(fstartx_material, fstarty_material, fwidth_material, fheight_material);
	energy_title.pixelInset = new Rect(fstartx_material, fstarty_material - fheight_material - 15f, fwidth_material, fheight_material);
	
	float fheight_material_back2width = material_bar_back.pixelInset.height / material_bar_back.pixelInset.width;
	float fwidth_materia_back = Screen.width * 0.15f;
	// Bar height is fixed at 15% of bar width instead of using the ratio above, so 153.6 by 23.04
	// at 1024.
	float fheight_material_back = fwidth_materia_back * 0.15f;
	
	// Bars start 2 pixels right of the titles, at x 63.44 at 1024. The material bar is lifted half
	// its height above the title's y, to 718.08.
	float fstartx_materialback = fstartx_material + fwidth_material + 2;
	float fstarty_materialback = fstarty_material + fheight_material_back * 0.5f;
	
	material_bar_back.pixelInset = new Rect(fstartx_materialback, fstarty_materialback, fwidth_materia_back, fheight_material_back);
	// Fill and backing get the same rect, so the bar starts out covering its backing exactly.
	material_bar.pixelInset = new Rect(fstartx_materialback, fstarty_materialback, fwidth_materia_back, fheight_material_back);
	
	
	// Energy backing is placed a quarter of a title height above the energy title's y, which is
	// why energy_title must be positioned first.
	energy_bar_back.pixelInset = new Rect(fstartx_materialback, energy_title.pixelInset.y + fheight_material * 0.25f, fwidth_materia_back, fheight_material_back);
	energy_bar.pixelInset = new Rect(fstartx_materialback, energy_bar_back.pixelInset.y, fwidth_materia_back, fheight_material_back);
	
	//font
	int font_material_size = Mathf.RoundToInt(Screen.width * 0.015f);
	
	// x comes from the bar width only, not the bar's start. The final offset is 0.5 + 0.35 = 0.85
	// bar widths, which is 130.56 at 1024.
	float pos_materialvalx = material_bar_back.pixelInset.width * 0.5f;
	float pos_materialvaly = fstarty_materialback + fheight_material_back * 0.5f;
	
	txt_material.fontSize = font_material_size;
	txt_material.pixelOffset = new Vector2(pos_materialvalx + fwidth_materia_back * 0.35f,pos_materialvaly);
	
	float pos_energyvalx = pos_materialvalx;
	float pos_energyvaly = energy_bar.pixelInset.y + fheight_material_back * 0.5f;
	
	txt_energy.fontSize = font_material_size;
	txt_energy.pixelOffset = new Vector2(pos_energyvalx + fwidth_materia_back * 0.35f , pos_energyvaly);
	}
	
	private void ObjectivePlacement()
	{
		//button
	float high2bwidthratio = btn_ObjectiveToggle.pixelInset.height / btn_ObjectiveToggle.pixelInset.width;
	
	// Toggle is 10% of width wide, flush with the right screen edge (x 921.6 at 1024) at 75%
	// height (576 at 768).
	float objbtn_width = Screen.width * 0.1f;
	float objbtn_height = objbtn_width * high2bwidthratio;
	
	float objbtn_startx = Screen.width - objbtn_width;
	float objbtn_starty = Screen.height * 0.75f;
	
	btn_ObjectiveToggle.pixelInset = new Rect(objbtn_startx, objbtn_starty, objbtn_width, objbtn_height);
	
	
	// windows and objective fonts
	float high2bwidthratio_bk = ObjectiveBack[0].pixelInset.height / ObjectiveBack[0].pixelInset.width;
	
	// Every panel uses the first panel's aspect ratio, so ObjectiveBack must not be empty.
	float objfront_width = Screen.width * 0.1f;
	float objfront_height = objfront_width * high2bwidthratio_bk;
	
	// The first panel sits directly below the toggle with a 15-pixel gap.
	float windows_posx = Screen.width - objfront_width;
	float windows_posy = objbtn_starty - objfront_height - 15f;
	
	for(int i = 0; i<ObjectiveBack.Count; i++)
	{
		ObjectiveBack[i].pixelInset = new Rect(windows_posx, windows_posy, objfront_width, objfront_height);
		// Each further panel is placed one panel height plus 15 pixels below the previous one,
		// stacking down the right edge in sorted order.
		windows_posy = ObjectiveBack[i].pixelInset.y - objfront_height - 15;
	}
	
	// Text is anchored at each panel's horizontal centre. The y computed here is replaced inside
	// the loop.
	float font_posx = windows_posx + objfront_width * 0.5f;
	float font_posy = (windows_posy + objfront_height) * 0.5f;
	int objfont = Mathf.FloorToInt(Screen.width * 0.015f);
	
	
	// Indexes ObjectiveBack with j, so Objectives must not hold more entries than ObjectiveBack.
	for(int j = 0; j<Objectives.Count; j++)
	{
	Objectives[j].fontSize = objfont;
	// Vertically centres each text on its matching panel.
	font_posy = ObjectiveBack[j].pixelInset.y + ObjectiveBack[j].pixelInset.height * 0.5f;
	Objectives[j].pixelOffset = new Vector2(font_posx, font_posy);
	// Every objective starts with the same placeholder text.
	Objectives[j].text = "Objectives Pending";
	}
	
	}
	
	
	
	private void buildmenuPlacement()
	{
	//Anchor
	float height2widthratio = buildmenu_back.pixelInset.height / buildmenu_back.pixelInset.width;
	// Menu is 35% of width wide at (563.2, 268.8) on 1024x768, and 358.4 wide at that size.
	float bldmenu_width = Screen.width * 0.35f;
	float bldmenu_height = bldmenu_width * height2widthratio;	
	
	float startpositionX = Screen.width * 0.55f;
	float startpositionY = Screen.height * 0.35f;
	
	buildmenu_back.pixelInset = new Rect(startpositionX, startpositionY,
											bldmenu_width, bldmenu_height);
	
	// Only the menu background is recorded. The buttons and thumbnails all lie within or near it.
	bldMenuarea.addRect(buildmenu_back.pixelInset);
	
	//build menu=========================================================
	float height2WidthRatio2 = buildThumbnails[0].pixelInset.height / buildThumbnails[0].pixelInset.width;
	// Thumbnails are 30% of the menu width wide, 107.52 at 1024, with every one sized from the
	// first thumbnail's ratio.
	float bldthumbwidth = bldmenu_width * 0.3f;
	float bldthumbheight = bldthumbwidth * height2WidthRatio2;
	
	// Two columns at 6% and 45% of menu width, and two rows at 39% and 5% of menu height. The
	// first row is the higher one.
	float[] valueX = new float[2];
	float[] valueY = new float[2];
	
	valueX[0] = startpositionX + bldmenu_width * 0.06f;
	valueX[1] = startpositionX + bldmenu_width * 0.45f;
	
	valueY[0] = startpositionY + bldmenu_height * 0.39f;
	valueY[1] = startpositionY + bldmenu_height * 0.05f;
	
	int xcounter = 0;
	int ycounter = 0;
	
	// Index 0 goes to column 0 and index 1 to column 1 of the upper row. Index 2 goes to column 0
	// and index 3 to column 1 of the lower row. Any index from 2 on uses the lower row.
	for(int i=0;i<buildThumbnails.Count;i++)
	{
		// The row is chosen from i alone each pass, so the ycounter increments and resets below do
		// not affect the next placement.
		if(i < 2)
			ycounter = 0;
		else
			ycounter = 1;
		
		buildThumbnails[i].pixelInset = new Rect(valueX[xcounter], valueY[ycounter],
											bldthumbwidth, bldthumbheight);
		
		// Each selection frame gets exactly its thumbnail's rect, so it overlays that thumbnail.
		buildThumbnailsSelectionFrames[i].pixelInset = new Rect(valueX[xcounter], valueY[ycounter], bldthumbwidth, bldthumbheight);
		
		xcounter++; ycounter++;
		if(xcounter > 1) {xcounter = 0; ycounter = 0;} 
	}
	
	
	
	// Cost and time share a font sized at 6.5% of menu width (23 at 1024) and a row at 78% of menu
	// height. Time is offset to 40% across.
	int bCost_FontSize = Mathf.RoundToInt(bldmenu_width * 0.065f);
	float BldCostpositionX = startpositionX + bldmenu_width * 0.05f;
	float BldCostpositionY = startpositionY + bldmenu_height * 0.78f;
	
	txt_buildCost.fontSize = bCost_FontSize;
	txt_buildCost.pixelOffset = new Vector2(BldCostpositionX, BldCostpositionY);
	
	
	float BldTimepositionX = startpositionX + bldmenu_width * 0.4f;
	
	txt_buildTime.fontSize = bCost_FontSize;
	txt_buildTime.pixelOffset = new Vector2(BldTimepositionX, BldCostpositionY);
	
	
	// Building buttons are 20% of menu width wide, spaced at 1.05 widths from 3% in, and share the
	// row at 79% of menu height.
	float btnheight2widthratio = btn_buildBld_Offensive.pixelInset.height / btn_buildBld_Offensive.pixelInset.width;
	float btn_bldWidth = bldmenu_width * 0.2f;
	float btn_bldheight = btn_bldWidth * btnheight2widthratio;
	
	#region buildBldBtn
	float _y = startpositionY + bldmenu_height * 0.79f;
	
	float extra = 1.05f;
	
	float _x = startpositionX + bldmenu_width * 0.03f;
	float _x1 = _x + btn_bldWidth * extra;
	float _x2 = _x1 + btn_bldWidth * extra;
	float _x3 = _x2 + btn_bldWidth * extra;
	
	
	btn_buildBld_Offensive.pixelInset = new Rect(_x, _y, btn_bldWidth, btn_bldheight);
	btn_buildBld_Defensive.pixelInset = new Rect(_x1, _y, btn_bldWidth, btn_bldheight);
	btn_buildBld_Generator.pixelInset = new Rect(_x2, _y, btn_bldWidth, btn_bldheight);
	btn_buildBld_Storage.pixelInset = new Rect(_x3, _y, btn_bldWidth, btn_bldheight);
	#endregion
	
	#region buildMechBtn
	// Mech buttons reuse the same row and start x with a wider 1.35-width spacing. They therefore
	// occupy the same screen row as the building buttons and overlap them.
	extra = 1.35f;
	float xx1 = _x;
	float xx2 = xx1 + btn_bldWidth * extra;
	float xx3 = xx2 + btn_bldWidth * extra;
	
	btn_buildScoutMech.pixelInset = new Rect(xx1, _y, btn_bldWidth, btn_bldheight);
	btn_BuildAssultMech.pixelInset = new Rect(xx2, _y, btn_bldWidth, btn_bldheight);
	btn_BuildSiegeMech.pixelInset = new Rect(xx3, _y, btn_bldWidth, btn_bldheight);
	#endregion
	
	
	//cancel btn
	float cheight2widthratio = btn_build_cancel.pixelInset.height / btn_build_cancel.pixelInset.width;
		
	// Cancel is a tenth of the menu width wide, placed at 88% across and 88% up the menu.
	float cbtnwidth = bldmenu_width * 0.1f;
	float cbtnheight = cbtnwidth * cheight2widthratio;
	
	float cx = startpositionX + bldmenu_width * 0.88f;
	float cy = startpositionY + bldmenu_height * 0.88f;
	
	btn_build_cancel.pixelInset = new Rect(cx, cy, cbtnwidth, cbtnheight);
	
	//building description frame
	float bdheight2width = buildingDescriptionFrame.pixelInset.height / buildingDescriptionFrame.pixelInset.width;
	
	// Frame height is fixed at a quarter of its width. At 1024x768 that is 358.4 by 89.6.
	float bdwidth = Screen.width * 0.35f;
	float bdheight = bdwidth * 0.25f;
	
	// The frame x is 1% right of the menu, and the frame is dropped 1.1 frame heights below the
	// menu's y, to 170.24 at 768.
	float bdposX = startpositionX * 1.01f;
	float bdpostY = startpositionY - bdheight * 1.1f;
	
	buildingDescriptionFrame.pixelInset = new Rect(bdposX, bdpostY, bdwidth, bdheight);
	
	//building description fonts
	int f_bdsize = Mathf.RoundToInt(Screen.width * 0.02f);
	
	// Text x is scaled from the frame x by 1.015 and centred vertically in the frame.
	float f_bdposX = bdposX * 1.015f;
	float f_bdpostY = bdpostY + bdheight * 0.5f;
	
	txt_buildingDescription.pixelOffset = new Vector2(f_bdposX, f_bdpostY);
	txt_buildingDescription.fontSize = f_bdsize;
	// Fills the description with fixed starting text until other code replaces it.
	txt_buildingDescription.text = "Command Center\nIncrease Material output\nIncrease Amount: 100 ";
	
	}
	
	private void InitPlacement()
	{
	//initial 
	float height2widthratio = initFrame.pixelInset.height / initFrame.pixelInset.width;
	// Frame is 35% of width wide at (665.6, 307.2) on 1024x768.
	float bldmenu_width = Screen.width * 0.35f;
	float bldmenu_height = bldmenu_width * height2widthratio;	
	
	float startpositionX = Screen.width * 0.65f;
	float startpositionY = Screen.height * 0.40f;
	
	initFrame.pixelInset = new Rect(startpositionX, startpositionY, bldmenu_width, bldmenu_height);
	
	// Sized from the first thumbnail, so thb_commandcenter must not be empty.
	float height2WidthRatio2 = thb_commandcenter[0].pixelInset.height / thb_commandcenter[0].pixelInset.width;
	float bldthumbwidth = Screen.width * 0.08f;
	float bldthumbheight = bldthumbwidth* height2WidthRatio2;
	
	// Thumbnails are 8% of width wide (81.92 at 1024) and vertically centred on the frame. The
	// first one sits 7% in from the frame's left edge.
	float iniThbY = startpositionY + bldmenu_height * 0.5f - bldthumbheight * 0.5f;
	float iniThbX = startpositionX + bldmenu_width * 0.07f;
	
	
	
	for(int i = 0;i<thb_commandcenter.Count;i++)
	{
		thb_commandcenter[i].pixelInset = new Rect(iniThbX, iniThbY, bldthumbwidth, bldthumbheight);
		// Each next thumbnail starts 1.4 of its widths after the previous one's x, a 114.69 step
		// at 1024.
		iniThbX = thb_commandcenter[i].pixelInset.x + thb_commandcenter[i].pixelInset.width * 1.4f;
	}
	
	//start mission btn
	float amsheight2widthratio = btn_startmission.pixelInset.height / btn_startmission.pixelInset.width;
	
	float startmsbtnwidth = Screen.width * 0.15f;
	float startmsbtnheight = startmsbtnwidth * amsheight2widthratio;
	
	// Start button is right-aligned with the frame and placed directly below it.
	float mx = startpositionX + bldmenu_width - startmsbtnwidth;
	float my = startpositionY - startmsbtnheight;
	
	btn_startmission.pixelInset = new Rect(mx, my, startmsbtnwidth, startmsbtnheight);
	
	
	// The area records both the frame and the start button, since the button lies outside the
	// frame.
	iniArea.addRect(initFrame.pixelInset);
	iniArea.addRect(btn_startmission.pixelInset);
	
	}
	
	
	private void AttackMnuPlacement()
	{
	//attack 
	float height2widthratio = attackframe.pixelInset.height / attackframe.pixelInset.width;
	// Frame is 10% of width wide at (768, 384) on 1024x768.
	float windowwidth = Screen.width * 0.1f;
	float windowheight = windowwidth * height2widthratio;	
	
	float startpositionX = Screen.width * 0.75f;	//75
	float startpositionY = Screen.height * 0.5f;	//50
	
	attackframe.pixelInset = new Rect(startpositionX, startpositionY, windowwidth, windowheight);
	
	// The thumbnail image takes the frame's exact rect, and its texture is cleared so nothing
	// shows until a texture is assigned.
	attack_thbImage.pixelInset = attackframe.pixelInset;
	//setup 
	attack_thbImage.texture = null;
	
	float h2wRatio = btn_cancelattack.pixelInset.height / btn_cancelattack.pixelInset.width;
	float btnwidth = Screen.width * 0.1f;
	float btnheight = btnwidth * h2wRatio;
	
	float b_x = Screen.width * 0.75f;
	// Cancel is aligned to the frame's x (both at 75% of width) and sits directly below the frame.
	float b_y = startpositionY - btnheight;
	
	btn_cancelattack.pixelInset = new Rect(b_x, b_y, btnwidth, btnheight);
	
	
	// Frame and cancel button are both recorded because the button lies outside the frame.
	atkArea.addRect(attackframe.pixelInset);
	atkArea.addRect(btn_cancelattack.pixelInset);
	}
	
	
	private void LaunchMenuPlacement()
	{
	//launching menu 
	float height2widthratio = launchFrame.pixelInset.height / launchFrame.pixelInset.width;
	// Frame is 30% of width wide and horizontally centred, at x 358.4 on 1024. Its top edge is
	// flush with the top of the screen.
	float _width = Screen.width * 0.3f;
	float _height = _width * height2widthratio;	
	
	float lauchingMenuX = Screen.width * 0.5f - _width * 0.5f;
	float lauchingMenuY = Screen.height - _height;
	
	launchFrame.pixelInset = new Rect(lauchingMenuX, lauchingMenuY, _width, _height);

	//cancel & launch btns
	float height2WidthRatio = btn_cancelLaunch.pixelInset.height / btn_cancelLaunch.pixelInset.width;
	// Launch and cancel share the cancel button's ratio and 10% width.
	float btnwidth = Screen.width * 0.1f;
	float btnheight = btnwidth * height2WidthRatio;
	
	// Launch goes at the frame's left edge and cancel at its right edge. Both sit directly below
	// the frame.
	float cancelBtnX = lauchingMenuX + _width - btnwidth;
	// Both buttons are placed below the frame, so their y is the frame's y minus the button
	// height.
	float launchBtnX = lauchingMenuX;
	float launchBtnsY = lauchingMenuY - btnheight;
	
	btn_launch.pixelInset = new Rect(launchBtnX, launchBtnsY, btnwidth, btnheight);
	btn_cancelLaunch.pixelInset = new Rect(cancelBtnX, launchBtnsY, btnwidth, btnheight);
	
	//launch group 
	float height2widthRatio = launchThumbnails[0].pixelInset.height / launchThumbnails[0].pixelInset.width;

	// Thumbnails are 7% of width wide. They sit 15% up the frame, with the first one 2% in from
	// its left edge.
	float launchGrpWidth = Screen.width * 0.07f;
	float launchGrpheight = launchGrpWidth * height2widthRatio;
	
	float launchGrpStartY = lauchingMenuY + _height * 0.15f;
	float launchGrpStartX = lauchingMenuX + _width * 0.02f;
	
	// Lays thumbnails out left to right in sorted order, stepping 1.05 widths each.
	// launchThumbnails must not be empty because the first entry sets the ratio.
	for(int i=0;i<launchThumbnails.Count;i++)
	{
		launchThumbnails[i].pixelInset = new Rect(launchGrpStartX, launchGrpStartY, launchGrpWidth, launchGrpheight);
		launchGrpStartX = launchThumbnails[i].pixelInset.x + launchGrpWidth * 1.05f;
	}
	
	//launch energy cost text
	int amount_FontSize = Mathf.FloorToInt(Screen.width * 0.015f);
	
	// Position scales the frame's right and top edges rather than offsetting from them. At 1024
	// the x is (358.4 + 307.2) * 0.88 ≈ 585.7.
	float _energyX = (lauchingMenuX + _width) * 0.88f;
	float _energyY = (lauchingMenuY + _height) * 0.93f;
	
	txt_launchenergycost.pixelOffset = new Vector2(_energyX, _energyY);
	txt_launchenergycost.fontSize = amount_FontSize;
	
	
		
	// Records the frame and both buttons, the buttons lying below the frame.
	launchArea.addRect(launchFrame.pixelInset);
	launchArea.addRect(btn_launch.pixelInset);
	launchArea.addRect(btn_cancelLaunch.pixelInset);
	
	}
	
	/* Getters */
	public GUITexture getBtmUIToggle(){return btn_bottomMenuToggle;}
	
	/// <summary>
	/// Getters return the live fields and lists, so they are null before ArrangeGUIs. Changes
	/// callers make to a returned list also change this object's list.
	/// </summary>
	public GUITexture getBtnBuildBuilding() {return btn_buildBuilding;}
	public GUITexture getBtnBuildMech() {return btn_buildMech;}
	public GUITexture getBtnAttack() {return btn_attack;}
	public GUITexture getBtnLaunch() {return btn_launchMech;}
	
	public GUIText getIngameText(){return txt_IngameMessage;}
	
	public GUITexture getMaterialBar() {return material_bar;}
	public GUITexture getEnergyBar() {return energy_bar;}

	public GUIText getMaterialText() {return txt_material;}
	public GUIText getEnergyText() {return txt_energy;}
	
	public GUITexture getObjectiveToggle() {return btn_ObjectiveToggle;}
	
	public GameObject getObjectiveGroup() {return grp_MissionObjective_all;}
	
	/// <summary>
	/// Returned in the sorted order used for placement, index-aligned with getObjectiveBack.
	/// </summary>
	public List<GUIText> getObjectives() {return Objectives;}
	public List<GUITexture> getObjectiveBack() {return ObjectiveBack;}
	
	public GameObject getBuildmenuGroup() {return BuildMenuGroup;}
	
	public GameObject getInitGrp() {return grp_initGroup;}
	
	public GUITexture getStartMissionBtn() {return btn_startmission;}
	
	public List<GUITexture> getCommandCenterThumbnail() { return thb_commandcenter;}

	
	public GameObject getCameraToggleGroup() {return grp_CameraToggle;}
	public GUITexture getTogglePlayerIsland() {return btn_PlayerIsland;}
	public GUITexture getToggleAIIsland() {return btn_EnemyIsland;}
	
	public List<GUITexture> getBuildThumbnail() {return buildThumbnails;}
	public GUIText getBuildTimeTxt() {return txt_buildTime;}
	public GUIText getBuildCostTxt() {return txt_buildCost;}
	
	public GUITexture getBldMenuCancel() {return btn_build_cancel;}
	
	public GUIText getBuildingDescription() {return txt_buildingDescription;}
	
	public List<GUITexture> getThumnailSelectionFrames() {return buildThumbnailsSelectionFrames;}
	
	/// <summary>
	/// Holds the bottom action buttons and camera toggle rects gathered during placement.
	/// </summary>
	public guiareatest getGUIArea() {return aguiarea;}
	
	public GameObject getAttackgrp() {return grp_attackgrp;}
	public GUITexture getCancelAttackBtn() {return btn_cancelattack;}
	public GUITexture getAtkThumbnail() {return attack_thbImage;}
	
	public GameObject getLaunchGroup() { return grp_launch;}
	public GUITexture getCancelLaunchBtn() {return btn_cancelLaunch;}
	public GUITexture getLaunchgrpLaunchBtn() { return btn_launch;}
	public List<GUITexture> getLaunchThumnails() {return launchThumbnails;}
	public GUIText getLaunchingEnergyText() {return txt_launchenergycost;}
	

	
	/// <summary>
	/// Holds only the build menu background rect.
	/// </summary>
	public guiareatest getBldmnuRect() {return bldMenuarea;}
	public GUITexture getTrackBtn() {return btn_track;}
	
	public GUITexture getCamControlPad() {return CamCtrlFrame;}
	public GUITexture getCamControlToggle() {return btn_CamCtrl_toggle;}
	
	public guiareatest getCamPadControlArea() {return camPadarea;}
	public guiareatest getInitArea(){return iniArea;}
	public guiareatest getAtkArea(){return atkArea;}
	public guiareatest getLaunchArea() {return launchArea;}
	
	/// <summary>
	/// Exposes the collection created in ArrangeGUIs. No other code in this class reads or fills
	/// it.
	/// </summary>
	public battleGUICollections getCurrentCollection() {return aCollection;}
	
	public GUITexture getMissileTrackingFrame() {return trackcamFrame;}
}
