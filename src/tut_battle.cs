/*
 * Runs a scripted, step-by-step battle tutorial as an on-screen dialog made of a frame, a text, an
 * assistant picture and Next and Skip buttons, all loaded from a prefab. Update moves currentSteps
 * forward in two ways: on a Next tap, or through a polling block that watches the battle
 * controller's game status and menu state. Once per change it runs that step's method to set the
 * message, the picture and the layout multipliers, then calls GUIPosition to lay the widgets out.
 * Steps that need the player to act hide Next and let the battle run, and their polling block
 * pauses it again and shows Next. Skip or the last step starts a fade, then loads the "corridor"
 * level with the tutorial flag cleared.
 */
using UnityEngine;

/// <summary>
/// Start fetches both _ai_behavior and _battleCtrl_mk2 with GetComponent, so both must be on the
/// same GameObject as this component. setGUI must also be called to supply the dataManager used on
/// exit.
/// </summary>
public class tut_battle : MonoBehaviour 
{
	/// <summary>
	/// Declaration order is the tutorial order. The Next chain in Update moves each step to the
	/// enumerator declared after it, ending at exit. Adding a step therefore means adding a link
	/// there and a case in the switch.
	/// </summary>
	enum TutSteps
	{
		Introduction,
		CCExplain,
		CCExplain2,
		PlaceCC,
		placeCC2,
		MnEexplain,
		MnEexplain2,
		MnEexplain3,
		MnEGeneration,
		MnEGeneration2,
		CameraToggle,
		CameraToggle2,
		CameraToggle3,
		InGameMsg,
		BuildToggle,
		BTMMenuExplain,
		BBldExplain,
		BMechExplain,
		atkMissile,
		launchMech,
		CamMovement,
		bldMenuExplain,
		bldMenuExplain2,
		bldMenuExplain3,
		bldMenuExplain4,
		bldMenuExplain5,
		bldMenuExplain6,
		bldMenuExplain7,
		bldMenuExplain8,
		MechmenuExplain,
		MechmenuExplain2,
		MechmenuExplain3,
		MechmenuExplain4,
		placeMech,
		finalMechexplain,
		clsMechMenu,
		OffensiveIntro,
		offRestrictions,
		offRestriction2,
		openMissileAttackmnu,
		missilemnuExplain,
		missilemnuExplain2,
		missilemnuExplain3,
		MechDeployIntro,
		openMechDeployMnu,
		MechDeployMnuExp,
		MechDeployMnuExp2,
		MechDeployMnuExp3,
		MechDeployMnuExp4,
		TransportMech,
		TransportMech2,
		final,
		exit
	}
	/// <summary>
	/// The step the tutorial is on. Only Update's touch handling and polling blocks change it.
	/// </summary>
	private TutSteps currentSteps;
	/// <summary>
	/// The last step whose setup method has run. Update compares it with currentSteps so each
	/// step's method and GUIPosition run once per change, not every frame. Both fields start at
	/// Introduction, which is why Start calls Introduction itself.
	/// </summary>
	private TutSteps chg_currentSteps;
	/// <summary>
	/// These widget fields are filled in Start by matching the prefab's children by name.
	/// </summary>
	private GUITexture btn_skip;
	private GUIText tut_text;
	private GUITexture ass_pic;
	private GUITexture tut_frame;
	private GUITexture btn_next;
	private GameObject grp_tut;

	/// <summary>
	/// Frame origin in pixels, set from the screen size in Start and moved once by BtmMenuExplain.
	/// GUIPosition reads it.
	/// </summary>
	private float TutPosX;
	private float TutPosY;
	/// <summary>
	/// These are multipliers, not pixel offsets. GUIPosition multiplies the frame's far corner
	/// (origin plus size) by them to place the assistant picture, so values above 1 put it past
	/// that corner. A step that doesn't set them keeps the previous step's values.
	/// </summary>
	private float AIM_PosX_offset;
	private float AIM_PosY_offset;
	/// <summary>
	/// The text position uses the same scheme. Only Start and BtmMenuExplain set these.
	/// </summary>
	private float txtPosX_offset;
	private float txtPosY_offset;

	/// <summary>
	/// Setting msg has no visible effect until GUIPosition copies it into the text widget.
	/// </summary>
	private string msg;
	/// <summary>
	/// Update creates this the first time a fade is needed.
	/// </summary>
	private fadetoblack anewFade;
	/// <summary>
	/// Either flag makes Update drive the fade each frame and reload when it ends. leavingTutorial
	/// sets isfading, and the Skip button sets isleavingtutMode.
	/// </summary>
	private bool isfading;
	private bool isleavingtutMode;
	private string stageNameToload;
	/// <summary>
	/// Assigned only through setGUI.
	/// </summary>
	private dataManager adataManager;
	/// <summary>
	/// Start assigns this from this GameObject, even if setGUI set it earlier.
	/// </summary>
	private _battleCtrl_mk2 abattleControl;
	
	void Start()
	{
		// The prefab's children are matched by exact name below. A child with any other name
		// leaves its field null, and the first use of that field throws.
		grp_tut = (GameObject)Instantiate(Resources.Load("GUIAssets/Tut_guiGroup"));
		currentSteps = TutSteps.Introduction;
		chg_currentSteps = TutSteps.Introduction;
		
		Transform[] components = grp_tut.GetComponentsInChildren<Transform>();
		foreach(Transform t in components)
		{
			if(t.name == "Assistant_pic") 
				ass_pic =  t.guiTexture;
			if(t.name == "btn_skip") 
				btn_skip = t.guiTexture;
			if(t.name == "tut_text")
				tut_text = t.guiText;
			if(t.name == "btn_next")
				btn_next = t.guiTexture;
			if(t.name == "tut_messageframe")
				tut_frame = t.guiTexture;
		}

		// The initial frame origin is 30% across and 20% up the screen, for example 384, 144 on a
		// 1280x720 screen.
		TutPosX = Screen.width * 0.3f;
		TutPosY = Screen.height * 0.2f;
		AIM_PosX_offset = 0.25f;
		AIM_PosY_offset = 0.75f;
		txtPosX_offset = 0.48f;
		txtPosY_offset = 0.95f;
		// Sets msg before GUIPosition copies it into the text. The change check in Update never
		// fires for the starting step, so its message is set here.
		Introduction();
		GUIPosition();

		// The shown code never re-enables this component.
		gameObject.GetComponent<_ai_behavior>().enabled = false;
		
		// The battle starts paused, so nothing runs behind the first messages.
		abattleControl = GetComponent<_battleCtrl_mk2>();
		abattleControl.setGameStatus(GameStatus.Pause);
	}

	void Update(){
		// Only the first touch is read, and only in its Began phase, so a held finger advances one
		// step, not one step per frame. A hidden btn_next does not react, so the waiting steps
		// move on only through the polling blocks further down.
		if(Input.touchCount > 0){
			Touch aTouch = Input.touches[0];
			if(btn_next.HitTest(aTouch.position))
				if(aTouch.phase == TouchPhase.Began && btn_next.enabled)
			{
				// Each tap moves exactly one step. The else-if chain lets only one branch run,
				// even though every branch changes currentSteps.
				if(currentSteps == TutSteps.Introduction)
				{
					currentSteps = TutSteps.CCExplain;
				}
				else
				if(currentSteps == TutSteps.CCExplain)
				{
					currentSteps = TutSteps.CCExplain2;
				}
				else
				if(currentSteps == TutSteps.CCExplain2)
				{
					currentSteps = TutSteps.PlaceCC;
				}
				else
				if(currentSteps == TutSteps.PlaceCC)
				{
					currentSteps = TutSteps.placeCC2;
				}
				else
				if(currentSteps == TutSteps.placeCC2)
				{
					currentSteps = TutSteps.MnEexplain;
				}
				else
				if(currentSteps == TutSteps.MnEexplain)
				{
					currentSteps = TutSteps.MnEexplain2;
				}
				else
				if(currentSteps == TutSteps.MnEexplain2)
				{
					currentSteps = TutSteps.MnEexplain3;
				}
				else
				if(currentSteps == TutSteps.MnEexplain3)
				{
					currentSteps = TutSteps.MnEGeneration;
				}
				else
				if(currentSteps == TutSteps.MnEGeneration)
				{
					currentSteps = TutSteps.MnEGeneration2;
				}
				else
				if(currentSteps == TutSteps.MnEGeneration2)
				{
					currentSteps = TutSteps.CameraToggle;
				}
				else
				if(currentSteps == TutSteps.CameraToggle)
				{
					currentSteps = TutSteps.CameraToggle2;
				}else
				if(currentSteps == TutSteps.CameraToggle2)
				{
					currentSteps = TutSteps.CameraToggle3;
				}
				else
				if(currentSteps == TutSteps.CameraToggle3)
				{
					currentSteps = TutSteps.InGameMsg;
				}
				else
				if(currentSteps == TutSteps.InGameMsg)
				{
					currentSteps = TutSteps.BuildToggle;
				}
				else
				if(currentSteps == TutSteps.BuildToggle)
				{
					currentSteps = TutSteps.BTMMenuExplain;
				}
				else
				if(currentSteps == TutSteps.BTMMenuExplain)
				{
					currentSteps = TutSteps.BBldExplain;
				}
				else
				if(currentSteps == TutSteps.BBldExplain)
				{
					currentSteps = TutSteps.BMechExplain;
				}
				else
				if(currentSteps == TutSteps.BMechExplain)
				{
					currentSteps = TutSteps.atkMissile;
				}
				else
				if(currentSteps == TutSteps.atkMissile)
				{
					currentSteps = TutSteps.launchMech;
				}
				else
				if(currentSteps == TutSteps.launchMech)
				{
					currentSteps = TutSteps.CamMovement;
				}
				else
				if(currentSteps == TutSteps.CamMovement)
				{
					currentSteps = TutSteps.bldMenuExplain;
				}
				else
				if(currentSteps == TutSteps.bldMenuExplain)
				{
					currentSteps = TutSteps.bldMenuExplain2;
				}
				else
				if(currentSteps == TutSteps.bldMenuExplain2)
				{
					currentSteps = TutSteps.bldMenuExplain3;
				}
				else
				if(currentSteps == TutSteps.bldMenuExplain3)
				{
					currentSteps = TutSteps.bldMenuExplain4;
				}
				else
				if(currentSteps == TutSteps.bldMenuExplain4)
				{
					currentSteps = TutSteps.bldMenuExplain5;
				}
				else
				if(currentSteps == TutSteps.bldMenuExplain5)
				{
					currentSteps = TutSteps.bldMenuExplain6;
				}
				else
				if(currentSteps == TutSteps.bldMenuExplain6)
				{
					currentSteps = TutSteps.bldMenuExplain7;
				}
				else
				if(currentSteps == TutSteps.bldMenuExplain7)
				{
					currentSteps = TutSteps.bldMenuExplain8;
				}
				else
				if(currentSteps == TutSteps.bldMenuExplain8)
				{
					currentSteps = TutSteps.MechmenuExplain;
				}
				else
				if(currentSteps == TutSteps.MechmenuExplain)
				{
					currentSteps = TutSteps.MechmenuExplain2;
				}
				else
				if(currentSteps == TutSteps.MechmenuExplain2)
				{
					currentSteps = TutSteps.MechmenuExplain3;
				}
				else
				if(currentSteps == TutSteps.MechmenuExplain3)
				{
					currentSteps = TutSteps.MechmenuExplain4;
				}
				else
				if(currentSteps == TutSteps.MechmenuExplain4)
				{
					currentSteps = TutSteps.placeMech;
				}
				else
				if(currentSteps == TutSteps.placeMech)
				{
					currentSteps = TutSteps.finalMechexplain;
				}
				else
				if(currentSteps == TutSteps.finalMechexplain)
				{
					currentSteps = TutSteps.clsMechMenu;
				}
				else
				if(currentSteps == TutSteps.clsMechMenu)
				{
					currentSteps = TutSteps.OffensiveIntro;
				}
				else
				if(currentSteps == TutSteps.OffensiveIntro)
				{
					currentSteps = TutSteps.offRestrictions;
				}
				else
				if(currentSteps == TutSteps.offRestrictions)
				{
					currentSteps = TutSteps.offRestriction2;
				}
				else
				if(currentSteps == TutSteps.offRestriction2)
				{
					currentSteps = TutSteps.openMissileAttackmnu;
				}
				else
				if(currentSteps == TutSteps.openMissileAttackmnu)
				{
					currentSteps = TutSteps.missilemnuExplain;
				}
				else
				if(currentSteps == TutSteps.missilemnuExplain)
				{
					currentSteps = TutSteps.missilemnuExplain2;
				}
				else
				if(currentSteps == TutSteps.missilemnuExplain2)
				{
					currentSteps = TutSteps.missilemnuExplain3;
				}
				else
				if(currentSteps == TutSteps.missilemnuExplain3)
				{
					currentSteps = TutSteps.MechDeployIntro;
				}
				else
				if(currentSteps == TutSteps.MechDeployIntro)
				{
					currentSteps = TutSteps.openMechDeployMnu;
				}
				else
				if(currentSteps == TutSteps.openMechDeployMnu)
				{
					currentSteps = TutSteps.MechDeployMnuExp;
				}
				else
				if(currentSteps == TutSteps.MechDeployMnuExp)
				{
					currentSteps = TutSteps.MechDeployMnuExp2;
				}
				else
				if(currentSteps == TutSteps.MechDeployMnuExp2)
				{
					currentSteps = TutSteps.MechDeployMnuExp3;
				}
				else
				if(currentSteps == TutSteps.MechDeployMnuExp3)
				{
					currentSteps = TutSteps.MechDeployMnuExp4;
				}
				else
				if(currentSteps == TutSteps.MechDeployMnuExp4)
				{
					currentSteps = TutSteps.TransportMech;
				}
				else
				if(currentSteps == TutSteps.TransportMech)
				{
					currentSteps = TutSteps.TransportMech2;
				}
				else
				if(currentSteps == TutSteps.TransportMech2)
				{
					currentSteps = TutSteps.final;
				}				
				else
				if(currentSteps == TutSteps.final)
				{
					// exit has no branch, so Next taps after it do nothing.
					currentSteps = TutSteps.exit;
				}
			}
			// Skip is checked after Next, so a touch on both buttons ends at exit.
			// isleavingtutMode starts the fade this same frame, while the switch below also runs
			// leavingTutorial.
			if(btn_skip.HitTest(aTouch.position) && aTouch.phase == TouchPhase.Began)
			{
				isleavingtutMode = true;
				currentSteps = TutSteps.exit;
			}
		}
		// Runs the new step's setup once. If a polling block below changes currentSteps again,
		// that change is picked up here on the next frame.
		if(chg_currentSteps != currentSteps)
		{
			chg_currentSteps = currentSteps;

			switch(currentSteps)
			{
			case TutSteps.Introduction:
				Introduction();
				break;
			case TutSteps.CCExplain:
				CCExplain();
				break;
			case TutSteps.CCExplain2:
				CCExplainTwo();
				break;
			case TutSteps.PlaceCC:
				placeCC();
				break;
			case TutSteps.placeCC2:
				placeCCTwo();
				// Moves the battle to Init while Next is hidden. The placeCC2 polling block below
				// waits until the controller reports InProgress.
				setGameStatus(GameStatus.Init);
				break;
			case TutSteps.MnEexplain:
				MnEexplaination();
				break;
			case TutSteps.MnEexplain2:
				MnEexplainationTwo();
				break;
			case TutSteps.MnEexplain3:
				MnEexplainationThree();
				break;
			case TutSteps.MnEGeneration:
				MnEGeneration();
				// Lets the battle run while this message is up. The next step pauses it again.
				setGameStatus(GameStatus.InProgress);
				break;
			case TutSteps.MnEGeneration2:
				MneGenerationTwo();
				setGameStatus(GameStatus.Pause);
				break;
			case TutSteps.CameraToggle:
				CameraToggle();
				break;
			case TutSteps.CameraToggle2:
				CameraToggleTwo();
				break;
			case TutSteps.CameraToggle3:
				CameraToggleThree();
				break;
			case TutSteps.InGameMsg:
				InGameMsg();
				break;
			case TutSteps.BuildToggle:
				BuildToggle();
				// The battle runs while the tutorial waits for the action menu to open.
				setGameStatus(GameStatus.InProgress);
				break;
			case TutSteps.BTMMenuExplain:
				BtmMenuExplain();
				break;
			case TutSteps.BBldExplain:
				BuildBldExplain();
				break;
				
			case TutSteps.BMechExplain:
				BuildMechExplain();
				break;
			case TutSteps.atkMissile:
				atkMissileExplain();
				break;
			case TutSteps.launchMech:
				atkMechExplain();
				break;
			case TutSteps.CamMovement:
				camMovement();
				break;
			case TutSteps.bldMenuExplain:
				bldMenuExplaination();
				setGameStatus(GameStatus.InProgress);
				break;
			case TutSteps.bldMenuExplain2:
				setGameStatus(GameStatus.Pause);
				bldMenuExplainationTwo();
				break;
			case TutSteps.bldMenuExplain3:
				bldMenuExplainationThree();
				break;
			case TutSteps.bldMenuExplain4:
				bldMenuExplainationFour();
				break;
			case TutSteps.bldMenuExplain5:
				bldMenuExplainationFive();
				break;
			case TutSteps.bldMenuExplain6:
				bldMenuExplainationSix();
				break;
			case TutSteps.bldMenuExplain7:
				bldMenuExplainationSeven();
				break;
			case TutSteps.bldMenuExplain8:
				bldMenuExplainationEight();
				break;
			case TutSteps.MechmenuExplain:
				MechMenuExplain();
				setGameStatus(GameStatus.InProgress);
				break;
			case TutSteps.MechmenuExplain2:
				MechMenuExplain2();
				break;
			case TutSteps.MechmenuExplain3:
				MechMenuExplain3();
				break;
			case TutSteps.MechmenuExplain4:
				MechMenuExplain4();
				break;
			case TutSteps.placeMech:
				placeMech();
				break;
			case TutSteps.finalMechexplain:
				finalMech();
				break;
			case TutSteps.clsMechMenu:
				closeMechmenu();
				break;
			case TutSteps.OffensiveIntro:
				OffensiveIntro();
				break;
			case TutSteps.offRestrictions:
				offRestriction();
				break;
			case TutSteps.offRestriction2:
				offRestrictionTwo();
				break;
			case TutSteps.openMissileAttackmnu:
				openMissileAtkMenu();
				setGameStatus(GameStatus.InProgress);
				break;
			case TutSteps.missilemnuExplain:
				MissileAtkExp();
				break;
			case TutSteps.missilemnuExplain2:
				MissileAtkExpTwo();
				break;
			case TutSteps.missilemnuExplain3:
				MissileAtkExplainThree();
				break;
			case TutSteps.MechDeployIntro:
				MechDeployIntro();
				break;
			case TutSteps.openMechDeployMnu:
				openDeployMnu();
				break;
			case TutSteps.MechDeployMnuExp:
				MechDployMnuExp();
				break;
			case TutSteps.MechDeployMnuExp2:
				MechDeployMnuExpTwo();
				break;
			case TutSteps.MechDeployMnuExp3:
				MechDeployMnuExpThree();
				break;
			case TutSteps.MechDeployMnuExp4:
				MechDeployMnuExpFour();
				break;
			case TutSteps.TransportMech:
				transportTip();
				break;
			case TutSteps.TransportMech2:
				transportTipTwo();
				break;
			case TutSteps.final:
				finale();
				break;
			case TutSteps.exit:
				leavingTutorial();
				break;
			default:
				break;
			}
			// Lays the widgets out with the step's new multipliers and message.
			GUIPosition();
		}
		// Next is hidden at placeCC2, so only a status change reported by the controller advances
		// this step. Setting currentSteps directly makes the switch above run MnEexplaination on
		// the next frame.
		if(currentSteps == TutSteps.placeCC2
			&& abattleControl.getGameStatus() == GameStatus.InProgress)
		{
			abattleControl.setGameStatus(GameStatus.Pause);
			btn_next.enabled = true;
			currentSteps = TutSteps.MnEexplain;
		}
		
		// BuildToggle hides Next and lets the battle run. The step advances only when the bottom
		// toggle status is Open, that is, when the action menu is open.
		if(currentSteps == TutSteps.BuildToggle
			&& abattleControl.getBtmToggleStatus() == MenuToggle.Open)
		{
			setGameStatus(GameStatus.Pause);
			btn_next.enabled = true;
			currentSteps = TutSteps.BTMMenuExplain;
		}
		
		// While no menu is open, the return ends Update for this frame and skips the blocks below,
		// including the fade. Those blocks never apply at this step, so nothing is lost. Any other
		// open menu gets the prompt, rewritten and laid out every frame.
		if(currentSteps == TutSteps.bldMenuExplain){
			if(abattleControl.getBottomButtonStatus() == Battle_Bottom_ButtonStatus.None){
				return;
			}else
			if(abattleControl.getBottomButtonStatus() != Battle_Bottom_ButtonStatus.BuildBuilding){
				msg = "Please tap the build building \nbutton,it is the first one on the left.";
				GUIPosition();
			}
			else
			{
				// The build building menu is open, so the battle pauses and Next returns for the
				// menu walkthrough.
				setGameStatus(GameStatus.Pause);
				currentSteps = TutSteps.bldMenuExplain2;
				btn_next.enabled = true;
			}
		}
		if(currentSteps == TutSteps.MechmenuExplain)
		{
			// While the build building menu or no menu is open this returns early, so the player is
			// only prompted once a different menu is actually open.
			if(abattleControl.getBottomButtonStatus() == Battle_Bottom_ButtonStatus.BuildBuilding
				|| abattleControl.getBottomButtonStatus() == Battle_Bottom_ButtonStatus.None)
			{
				return;
			}else
			if(abattleControl.getBottomButtonStatus() != Battle_Bottom_ButtonStatus.BuildMech){
				msg = "Please tap the build mech\nbuttton,it is second one on the\nleft";
				GUIPosition();
			}
			else
			{
				setGameStatus(GameStatus.Pause);
				currentSteps = TutSteps.MechmenuExplain2;
				btn_next.enabled = true;
			}
		}
		
		// closeMechmenu left the battle running. This block waits while the mech menu is still
		// open and re-runs closeMechmenu if some other menu is open. It advances once no menu is
		// open.
		if(currentSteps == TutSteps.clsMechMenu)
		{
			if(abattleControl.getBottomButtonStatus() == Battle_Bottom_ButtonStatus.BuildMech)
			{
				return;
			}else
			if(abattleControl.getBottomButtonStatus() != Battle_Bottom_ButtonStatus.None){

				closeMechmenu();
				GUIPosition();
			}
			else
			{
				setGameStatus(GameStatus.Pause);
				currentSteps = TutSteps.OffensiveIntro;
				btn_next.enabled = true;
			}
		}
		
		// Same pattern as above. Nothing happens while no menu is open, any other menu gets a
		// prompt, and once the Attack menu is open the battle pauses and Next is shown.
		if(currentSteps == TutSteps.openMissileAttackmnu){
			if(abattleControl.getBottomButtonStatus() == Battle_Bottom_ButtonStatus.None){
				return;
			}else 
			if(abattleControl.getBottomButtonStatus() != Battle_Bottom_ButtonStatus.Attack){
				msg = "Please tap on button with label\nAttack";
				GUIPosition();
			}
			else{
				setGameStatus(GameStatus.Pause);
				currentSteps = TutSteps.missilemnuExplain;
				btn_next.enabled = true;
			}
		}
		
		// Here the early return is for the Attack menu, still open from the missile steps, not for
		// no menu. Any other state, including no menu, shows the prompt until the Launch menu
		// opens.
		if(currentSteps == TutSteps.openMechDeployMnu){
			if(abattleControl.getBottomButtonStatus()== Battle_Bottom_ButtonStatus.Attack){
				return;
			}else
			if(abattleControl.getBottomButtonStatus() != Battle_Bottom_ButtonStatus.Launch){
				msg = "Please tap on button labeled Launch .";
				GUIPosition();
			}
			else{
				currentSteps = TutSteps.MechDeployMnuExp;
				setGameStatus(GameStatus.Pause);
				btn_next.enabled = true;
			}
		}
		// Steps the fade each frame until isFadingDone reports true, then calls reloadMission.
		// This block sits after the early returns above, so a return in a polling step skips it
		// for that frame.
		if(isfading == true || isleavingtutMode == true)
		{
			if(anewFade == null){
				anewFade = new fadetoblack();
			}
			if(anewFade.isFadingDone()==false)
			{
				anewFade.fadeToblackRoutine();
			}else{
				reloadMission();
			}
		}
	}
	
	/// <summary>
	/// Lets another component hand over the battle controller and data manager, and pauses the
	/// battle at once. adataManager is assigned nowhere else, and leavingTutorial and reloadMission
	/// use it, so this must run before the tutorial reaches exit.
	/// </summary>
	public void setGUI(_battleCtrl_mk2 acontrol, dataManager amanager)
	{
		 abattleControl = acontrol;
		setGameStatus(GameStatus.Pause);
		 adataManager = amanager;
	}
	
	/// <summary>
	/// Runs once when the step becomes exit, by Next or by Skip. It sets the current mission detail
	/// to 0 and sets isfading so Update starts the fade.
	/// </summary>
	void leavingTutorial()
	{
		adataManager.setCurrentMissionDetail (0);
		msg =  "Leaving tutorial mode now...\nPlease wait...";
		isfading = true;
	}
	
	/// <summary>
	/// Update calls this once the fade reports done. NeedTutorial is cleared before the level load
	/// is requested.
	/// </summary>
	void reloadMission()
	{
		adataManager.NeedTutorial = false;
		Application.LoadLevel("corridor");
	}
	
	/// <summary>
	/// Passes the status to the controller. Every status change in this file goes through it except
	/// the ones in Start and in the placeCC2 polling block.
	/// </summary>
	void setGameStatus(GameStatus astatus)
	{
		abattleControl.setGameStatus(astatus);
	}
	
	void Introduction()
	{
		msg = "This is battle ground,this is \nwhere you will be doing battles.\n Current map is used for training.";
		
	}
	
	void CCExplain()
	{
		msg = "Before each battle begins,\nYou must first place Command\nCenters,you can have up to 3\n command centers per battle.";
		
	}
	
	void CCExplainTwo()
	{
		msg = "It is important where you place \nCommand Centers.If all your \nCommand Center are destroyed \nthen the battle is lost.";
		
	}
	
	/// <summary>
	/// The assistant now looks down-right at multipliers 0.85 and 1.05. Each step that changes the
	/// picture loads its texture by path from Resources.
	/// </summary>
	void placeCC()
	{
		msg = "This show available Command \nCenter you can place. As for this \ntraining,you have been provided \nwith one Command Center.";
		AIM_PosX_offset = 0.85f;
		AIM_PosY_offset = 1.05f;
		ass_pic.texture = Resources.Load("Textures/lookdown_right",typeof(Texture)) as Texture;
	}
	
	/// <summary>
	/// Hides Next. Update's placeCC2 polling block brings it back.
	/// </summary>
	void placeCCTwo()
	{
		msg = "Now ,you can place Command \nCenter.Simply tap on the green \ntile and you can see a ghost \nbuilding,tap on the ghost\nbuilding to confrim placement.";
		AIM_PosX_offset = 0.5f;
		AIM_PosY_offset = 1.05f;
		btn_next.enabled = false;
	}
	
	void MnEexplaination()
	{
		msg = "Well done ! Commander.\nNow it is time to learn about \nMaterial and Energy.";
		AIM_PosX_offset = 0.35f;
		AIM_PosY_offset = 1.6f;
		ass_pic.texture = Resources.Load("Textures/facing_front",typeof(Texture)) as Texture;
	}
	
	void MnEexplainationTwo()
	{
		msg = "First,Material.\nMaterial is represented in green.\nMaterial is used to build\ndifferent buildings.";
		ass_pic.texture = Resources.Load("Textures/lookup_left",typeof(Texture)) as Texture;
	}
	
	void MnEexplainationThree()
	{
		msg = "Next,Energy.\nEnergy is fuel,you will need \nenergy to launch offensive\nactions.";
		ass_pic.texture = Resources.Load("Textures/facing_tilt_left",typeof(Texture)) as Texture;
	}
	
	void MnEGeneration()
	{
		msg = "Material and Energy will generate \novertime,Observe how Material \nand Energy increase.tap Next to \ncontinue when you are done.";
		ass_pic.texture = Resources.Load("Textures/facing_front",typeof(Texture)) as Texture;
	}
	
	/// <summary>
	/// The switch case also pauses after this call. The battle ran only while the previous message
	/// was up.
	/// </summary>
	void MneGenerationTwo()
	{
		msg = "And there are buildings you can \nbuild to increase the amount and \ncapacity of material and energy.";
		setGameStatus(GameStatus.Pause);
	}
	
	void CameraToggle()
	{
		msg = "Sometime you may want to view \nenemy's island.And these two \nbuttons above will help you.";
		AIM_PosX_offset = 0.035f;
		AIM_PosY_offset = 1.05f;
		ass_pic.texture = Resources.Load("Textures/facing_front",typeof(Texture)) as Texture;
	}
	
	/// <summary>
	/// Changes only X, so Y stays at 1.05 from CameraToggle.
	/// </summary>
	void CameraToggleTwo()
	{
		msg = "If you want to see enemy's island\n,you can by tapping the button in\nthe middle.";
		AIM_PosX_offset = 0.025f;
		ass_pic.texture = Resources.Load("Textures/lookup_right",typeof(Texture)) as Texture;
	}
	
	void CameraToggleThree()
	{
		msg = "And the left button will take\n you back to your island.";
		ass_pic.texture = Resources.Load("Textures/lookup_left",typeof(Texture)) as Texture;
	}
	
	/// <summary>
	/// An X multiplier above 1 puts the picture past the frame's right edge, for example (384 +
	/// 448) × 1.25 = 1040 px on a 1280-wide screen.
	/// </summary>
	void InGameMsg()
	{
		msg = "This is battle message\n system,it will provide you with\nimportant game messages.";
		AIM_PosX_offset = 1.25f;
		AIM_PosY_offset = 0.3f;
		ass_pic.texture = Resources.Load("Textures/lookdown_left",typeof(Texture)) as Texture;
	}
	
	/// <summary>
	/// Hides Next. The BuildToggle polling block in Update shows it again once the action menu is
	/// open.
	/// </summary>
	void BuildToggle()
	{
		msg = "This is a action toggle.\ntapping it will open the action \nmenu.\nPlease try it to open action menu";
		AIM_PosX_offset = 0.05f;
		AIM_PosY_offset = 0.3f;
		btn_next.enabled = false;
		ass_pic.texture = Resources.Load("Textures/lookdown_left",typeof(Texture)) as Texture;
	}
	
	/// <summary>
	/// Moves the whole dialog for the rest of the tutorial, because no later step resets TutPosX,
	/// TutPosY or the text multipliers. On 1280x720 the frame origin becomes 128, 252.
	/// </summary>
	void BtmMenuExplain()
	{
		TutPosY = Screen.height * 0.35f;
		TutPosX = Screen.width * 0.1f;
		
		AIM_PosX_offset = 0.35f;
		AIM_PosY_offset = 0.25f;
		txtPosX_offset = 0.25f;
		txtPosY_offset = 0.95f;
		msg = "As you can see,there are four\nbuttons available.From left to \nright.Build building,Build mech,\nAttack and launch Mech";
		ass_pic.texture = Resources.Load("Textures/facing_front",typeof(Texture)) as Texture;
	}
	
	void BuildBldExplain()
	{
		AIM_PosX_offset = 0.005f;
		AIM_PosY_offset = 0.25f;
		msg = "There are different types of \nbuildings you can build during \nmission.By tapping this button,\nyou will open a build menu.";
		ass_pic.texture = Resources.Load("Textures/facing_front",typeof(Texture)) as Texture;
	}
	
	void BuildMechExplain()
	{
		msg = "As you can build mechbay during \nmission,you can build different \nmechs.This button will allow you \nto choose which one to build. ";
		AIM_PosX_offset = 0.35f;
		AIM_PosY_offset = 0.25f;
		ass_pic.texture = Resources.Load("Textures/lookdown_left",typeof(Texture)) as Texture;
	}
	
	/// <summary>
	/// Only X changes, so the picture keeps the Y of 0.25 from the earlier steps.
	/// </summary>
	void atkMissileExplain()
	{
		msg = "The attack button allows you to\nfire missiles from missile silo \nyou built.Remeber it cost energy \nto launch.";
		ass_pic.texture = Resources.Load("Textures/lookdown_right",typeof(Texture)) as Texture;
		AIM_PosX_offset = 0.42f;
	}
	
	void atkMechExplain()
	{
		msg = "Another way to attack enemy\nis by sending mechs to enemy \nisland.By tapping this button,you \nwill open launch mech menu.";
		AIM_PosX_offset = 0.8f;
		ass_pic.texture = Resources.Load("Textures/lookdown_left",typeof(Texture)) as Texture;
	}
	
	void camMovement()
	{
		msg = "Before we carry on,this button\ntoggles camera control.When it\nis on,tap on the pad to move\naround the island.And tap on the\nbutton to close it.";
		ass_pic.texture = Resources.Load("Textures/facing_front",typeof(Texture)) as Texture;
		AIM_PosX_offset = 0.43f;
		AIM_PosY_offset = 1.0f;
	}
	
	/// <summary>
	/// Hides Next. The bldMenuExplain polling block re-enables it once the build building menu is
	/// open.
	/// </summary>
	void bldMenuExplaination()
	{
		msg = "Next,let's learn how to produce \nbuildings.Please tap on build \nBuilding button to open the \nbuild menu.";
		AIM_PosX_offset = 0.01f;
		AIM_PosY_offset = 0.25f;
		btn_next.enabled = false;
	}
	
	/// <summary>
	/// The polling block has already paused the battle before the switch runs this.
	/// </summary>
	void bldMenuExplainationTwo()
	{
		msg = "This is building production menu\n,there are 4 types of building you\ncan choose to build.And these\n4 types are Offensive,Defensive,\nGenerator and Storage. ";
		AIM_PosX_offset = 0.8f;
		AIM_PosY_offset = 1.22f;
		ass_pic.texture = Resources.Load("Textures/facing_tilt_right",typeof(Texture)) as Texture;
	}
	
	void bldMenuExplainationThree()
	{
		msg = "You can toggle between each type\nof buildings,By tapping 4 buttons \non top of the menu.\nYou can switch between each\ntypes.";
		ass_pic.texture = Resources.Load("Textures/facing_front",typeof(Texture)) as Texture;
	}
	
	void bldMenuExplainationFour()
	{
		msg = "Right below the Building type \nbuttons,you can get the cost of\nthe building and the time need to \ncomplete the selected building";
		ass_pic.texture = Resources.Load("Textures/facing_tilt_right",typeof(Texture)) as Texture;
		AIM_PosY_offset = 1.03f;
	}
	
	void bldMenuExplainationFive()
	{
		msg = "These are buildings available\nto build under this building type.\ntap on icons to select different \nbuilding.";
		AIM_PosY_offset = 0.95f;
	}
	
	void bldMenuExplainationSix()
	{
		msg = "This is building information\n,it will display information about \nthe selected building.";
		AIM_PosY_offset = 0.4f;
	}
	
	void bldMenuExplainationSeven()
	{
		msg = "To build and place building,\nFirst select the building,then\ntap on the green tile.A ghost\nbuilding will appear,tap on it\nagain to start building.";
		ass_pic.texture = Resources.Load("Textures/facing_front",typeof(Texture)) as Texture;
		AIM_PosY_offset = 0.95f;
	}
	
	void bldMenuExplainationEight()
	{
		msg = "To close this menu,simply tap on\nthis button.";
		ass_pic.texture = Resources.Load("Textures/lookup_left",typeof(Texture)) as Texture;
		AIM_PosY_offset = 1.1f;
		AIM_PosX_offset = 1.9f;
	}
	
	/// <summary>
	/// Hides Next. The MechmenuExplain polling block re-enables it once the build mech menu is
	/// open.
	/// </summary>
	void MechMenuExplain()
	{
		msg = "Now it is time to learn how\n to build and place a mech.\n Pleas open the mech building\nmenu.";
		ass_pic.texture = Resources.Load("Textures/lookdown_left",typeof(Texture)) as Texture;
		AIM_PosX_offset = 0.38f;
		AIM_PosY_offset = 0.25f;
		btn_next.enabled = false;
	}
	
	void MechMenuExplain2()
	{
		AIM_PosX_offset = 0.8f;
		AIM_PosY_offset = 1.22f;
		msg = "Mech building menu is very \nsimilar to Building menu.\nHowever there are some \ninformation you should know.";
		ass_pic.texture = Resources.Load("Textures/facing_front",typeof(Texture)) as Texture;
	}
	
	/// <summary>
	/// Keeps the picture and position set by MechMenuExplain2.
	/// </summary>
	void MechMenuExplain3()
	{
		msg = "1.You can only build mech you \nhave unlocked.\n2.You can only build mech when\nmechbay is available.\n";
	}
	
	void MechMenuExplain4()
	{
		msg = "3.Only one mech can be placed\nin one mechbay.\n4.If mechbay is destroyed,mech\nattached to it \u0008will be destroyed \nas well.";
		
	}
	
	void placeMech()
	{
		msg = "To place mech,first select the \nmech,you wish to build.Then tap \non a mechbay in the base. Once\nit is built,you can launch it onto\nenemy island.";
		
		
	}
	
	void finalMech()
	{
		msg = "If your base is under attack by \nenemy mech,your mech will \ndefend your base if they are\nin range.And you can build new \nmech if they are destroyed.";
	}
	
	/// <summary>
	/// Called by the switch on entry, and again by the clsMechMenu polling block on every frame a
	/// menu other than the mech menu is open. Each time it sets the same fields, hides Next and
	/// sets InProgress.
	/// </summary>
	void closeMechmenu()
	{
		msg = "Now,please close the build menu.\n you can do so by tapping this \nbutton here.";
		AIM_PosX_offset = 1.825f;
		AIM_PosY_offset = 1.1f;
		ass_pic.texture = Resources.Load("Textures/lookup_left",typeof(Texture)) as Texture;
		btn_next.enabled = false;
		setGameStatus(GameStatus.InProgress);
	}
	
	void OffensiveIntro()
	{
		msg = "And this should cover production \nside,it is time for you to know \nhowto attack enemy,let's start \nwith restrictions on offensive\nactions.";
		AIM_PosX_offset = 1.05f;
		AIM_PosY_offset = 0.95f;
		ass_pic.texture = Resources.Load("Textures/facing_front",typeof(Texture)) as Texture;
	}
	
	void offRestriction()
	{
		msg = "1.You need enough energy to \nperform attack.\n2.You cannot attack when under \nattack\n";
	}
	
	void offRestrictionTwo()
	{
		msg = "3.You cannot attack with missile\nif you have mech on enemy island.\n4.You cannot launch mechs if you\nalready have mechs on enemy \nisland.";
	}
	
	/// <summary>
	/// Hides Next. The switch case then sets the battle running while the tutorial waits for the
	/// Attack menu.
	/// </summary>
	void openMissileAtkMenu()
	{
		msg = "These should be all you need \nto know before you launch an \noffensive action.\n Now,please tap on Missile Attack \nbutton here.";
		AIM_PosX_offset = 0.6f;
		AIM_PosY_offset = 0.25f;
		ass_pic.texture = Resources.Load("Textures/lookdown_left",typeof(Texture)) as Texture;
		btn_next.enabled = false;
	}
	
	void MissileAtkExp()
	{
		AIM_PosX_offset = 1.3f;
		AIM_PosY_offset = 0.75f;
		msg = "This is the attack missile attack \ninterface.It is very simple to use,\nfirst you pick a missile silo.\nSelected missile silo will show\nup here.";
		ass_pic.texture = Resources.Load("Textures/facing_tilt_right",typeof(Texture)) as Texture;
	}
	
	void MissileAtkExpTwo()
	{
		msg = "Next,you will be switched to \nenemy island to pick a taget \nposition.Once target position is \npicked,missile will be launched \n fromselected silo.";
	}
	
	void MissileAtkExplainThree()
	{	
		msg = "You can cancel this process by\ntapping the Cancel button.And \nafter each launch,silo will need to \nrefuel,during this time,this silo \nwill not be able to attack.";
		ass_pic.texture = Resources.Load("Textures/facing_front",typeof(Texture)) as Texture;
	}
	
	void MechDeployIntro()
	{
		msg = "Another way to attack is by \ndeploying mechs.Deploying mech \nis similar tolaunching missile.\nWith the difference being select \na mechbay instead of a silo.";
	}

	/// <summary>
	/// Unlike the other waiting steps, this one sets InProgress itself; its switch case doesn't.
	/// </summary>
	void openDeployMnu()
	{
		msg = "Now please tap on Launch button\nto open the deploy menu.";
		AIM_PosX_offset = 0.85f;
		AIM_PosY_offset = 0.25f;
		ass_pic.texture = Resources.Load("Textures/lookdown_left",typeof(Texture)) as Texture;
		setGameStatus(GameStatus.InProgress);
		btn_next.enabled = false;
	}
	
	void MechDployMnuExp()
	{
		msg = "This is the deploy menu,while you\nare here.You can select mechs\nto launch selected mechs will\nbe displayed here.";
		AIM_PosX_offset = 1.45f;
		AIM_PosY_offset = 1.2f;
		ass_pic.texture = Resources.Load("Textures/facing_front",typeof(Texture)) as Texture;
	}
	
	void MechDeployMnuExpTwo()
	{
		msg = "If you wish to send less than\n4 mechs,you can tap on launch\nbutton.Then you will launch \nwith currently selected mechs.";
	}
	
	void MechDeployMnuExpThree()
	{
		msg = "If you want to cancel this\noperation.You can tap on Cancel\nbutton.";
	}
	
	void MechDeployMnuExpFour()
	{
		msg = "When a mech is selected,you \nwill need to pick a landing\nposition for it.After that you can \nselect another mech or launch \nselected mechs.";
	}
	
	void transportTip()
	{
		msg = "When deploying,a transport will\npick mech up and fly towards its\ntarget position.If transport is\ndestroyed while enroute,mech is\ndestroyed as well.";
	}
	
	void transportTipTwo()
	{
		msg = "Your mechs will remain on\nenemy island until its\nfuel runs low.\nA transport plane will\nreturn mech back to base.";
	}
	
	/// <summary>
	/// Next from here goes to exit, which runs leavingTutorial.
	/// </summary>
	void finale()
	{
		msg = "This should be everything you \nneed to know about battlefield.\nYou areready to begin missions.\ntap on Next button will end this \ntutorial. ";
		AIM_PosX_offset = 1.05f;
		AIM_PosY_offset = 1.01f;
		ass_pic.texture = Resources.Load("Textures/facing_front",typeof(Texture)) as Texture;
	}
	
	/// <summary>
	/// Recomputes every widget's rectangle from the screen size and the current step's fields, and
	/// copies msg into the text. It must run after any change to these for the change to show.
	/// </summary>
	void GUIPosition()
	{
		//frame
		float aspectR = tut_frame.pixelInset.height/ tut_frame.pixelInset.width;
		// The frame is 35% of the screen wide. Its height keeps the ratio read from the frame's
		// current inset, so repeated calls don't change its shape. On a 1280 px screen the frame
		// is 448 wide, and 224 high if the inset is twice as wide as it is high.
		float tutPosWidth = Screen.width * 0.35f;
		float tutPosHeight = tutPosWidth * aspectR;

		float frame_x = TutPosX;
		float frame_y = TutPosY;
		tut_frame.pixelInset = new Rect(frame_x,frame_y,tutPosWidth,tutPosHeight);
		//text
		int fontSize = Mathf.RoundToInt(Screen.width*0.025f);
		// The text position is the frame's far corner scaled by the text multipliers. With origin
		// 384, 144 and size 448 × 224, x = round(832 × 0.48) = 399 and y = round(368 × 0.95) =
		// 350. The font size is 2.5% of screen width, 32 px on 1280.
		int txt_x = Mathf.RoundToInt((frame_x + tutPosWidth)*txtPosX_offset);
		int txt_y = Mathf.RoundToInt((frame_y + tutPosHeight)*txtPosY_offset);
		tut_text.pixelOffset = new Vector2(txt_x,txt_y);
		tut_text.fontSize = fontSize;
		tut_text.text = msg;
		//assist pic
		float aPicAspectR = ass_pic.pixelInset.width/ ass_pic.pixelInset.height;
		// This ratio is width over height, read from the current inset rather than from the
		// texture a step just loaded, so a new picture keeps the old proportions. The height is
		// 15% of screen width, 192 px on 1280.
		float aPicHeight = Screen.width *0.15f;
		float aPicWidth = aPicHeight * aPicAspectR;
		// With the Start multipliers 0.25 and 0.75 and the same frame, x = 832 × 0.25 = 208 and y
		// = 368 × 0.75 = 276.
		float aPosX = (frame_x + tutPosWidth)*AIM_PosX_offset;
		float aPosY = (frame_y + tutPosHeight)*AIM_PosY_offset;
		ass_pic.pixelInset = new Rect(aPosX,aPosY,aPicWidth,aPicHeight);
		//skip button
		float skipBtnAspectR = btn_skip.pixelInset.height/ btn_skip.pixelInset.width;
		// Skip is 10% of screen width and left-aligned with the frame. Its y is 1.2 of its own
		// heights below the frame's y.
		float skipBtn_width = Screen.width * 0.1f;
		float skipBtn_height = skipBtn_width * skipBtnAspectR;
		float skipBtn_x = frame_x;
		float skipBtn_y = frame_y - (skipBtn_height * 1.2f);
		btn_skip.pixelInset = new Rect(skipBtn_x,skipBtn_y,skipBtn_width,skipBtn_height);
		//next btn
		float nextBtnAspectR = btn_next.pixelInset.height/ btn_next.pixelInset.width;
		float nextBtn_width = Screen.width * 0.1f;
		float nextBtn_height = nextBtn_width * nextBtnAspectR;
		// Next is right-aligned with the frame: 384 + 448 − 128 = 704 on a 1280 px screen.
		float nextBtn_x = frame_x + tutPosWidth -  nextBtn_width;
		float nextBtn_y = frame_y - (nextBtn_height * 1.2f);
		btn_next.pixelInset = new Rect(nextBtn_x,nextBtn_y,nextBtn_width,nextBtn_height);
	}
	
}
