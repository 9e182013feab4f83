using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Computer opponent driver; it lives on the same GameObject as _battleCtrl_mk2, which Start reads
/// for the data manager and difficulty.
/// </summary>
public class _ai_behavior : MonoBehaviour {

	//globla ref
	private MissionDifficulty lvlDifficulity;
	private _battleCtrl_mk2 acontrol;
	private AIDecisions adecision;
	private dataManager adatamanger;
	private timer decisiontimer;
	private aiaction anAction;
	private ResourceCounter AIMaterial;
	private ResourceCounter AIEnergy;
	private OffensiveMonitor aMechOffensiveMonitor;
	private bool isUnderAttack;
	/// <summary>
	/// Both resource counters start from the data manager's AI starting values; the decision timer
	/// period depends on difficulty.
	/// </summary>
	void Start () {

		acontrol = this.gameObject.GetComponent<_battleCtrl_mk2>();
		adatamanger = acontrol.getDataManager();
		lvlDifficulity = adatamanger.getMissionDifficulity();
		adecision = AIDecisions.Nothing;

		// Stays 0 if the difficulty matches no case, so the timer would be initialised with zero.
		float atime = 0;
		decisiontimer = new timer();

		AIMaterial = new ResourceCounter();
		AIMaterial.initResourceCounter (adatamanger.getAIStartingCash(),null,null);

		AIEnergy = new ResourceCounter();
		AIEnergy.initResourceCounter (adatamanger.getAIStartingEnergy(),null,null);



		//add frequency time based on difficulity
		switch(lvlDifficulity)
		{
		case MissionDifficulty.Easy:
			atime = 7;
			break;
		case MissionDifficulty.Medium:
			atime = 6;
			break;
		case MissionDifficulty.Hard:
			atime = 6;
			break;
		}

		//player will have a sequence of actions, but it will start in build-up code		
		anAction = new aiaction();//available action AI can make

		decisiontimer.initTime(atime);

		aMechOffensiveMonitor = new OffensiveMonitor();
		aMechOffensiveMonitor.setSide(Side.AI);
	}
	
	/// <summary>
	/// Nothing runs unless the game is InProgress, so decisions and resource ticks stop together on
	/// pause or end.
	/// </summary>
	void FixedUpdate () {

		if (acontrol.getGameStatus() != GameStatus.InProgress) return;
		
		// Ticked before the switch, so a decision made this step is carried out in the same step.
		DecisionTimerOperation();

		switch(adecision)//executing decision
		{
			case AIDecisions.Build:
				AIBuildingOperation();
				break;
			case AIDecisions.Offensive:
				AIAttackOperation();
				break;
			}

		// Resources tick every fixed step, whether or not a decision was acted on.
		AIMaterial.ResourceOperation ();
		AIEnergy.ResourceOperation();
		}

	/// <summary>
	/// Counts the timer down; once done it resets and draws a new decision, so there is one draw
	/// per period.
	/// </summary>
	private void DecisionTimerOperation(){

		if(!decisiontimer.DoneTImeCounting()){
			decisiontimer.TickTock();
		}else{
			decisiontimer.resetTimer();
			adecision = anAction.DecideAIaction(adatamanger);
			}
		}

	/// <summary>
	/// Returns the predefined AI positions not occupied by an "AIBuilding"-tagged object. Matching
	/// uses Vector3 equality, so a building must sit exactly on the predefined point to count as
	/// taking it.
	/// </summary>
	public List<Vector3> getDeployablePos(){

		List<Vector3> deployablePos = new List<Vector3>();//this list will be returned to _bld_mechbay.cs to launch a mech
		List<Vector3> alldeployablepos = adatamanger.getAIDeployablePos(); //all pre-defined pos


		List<Vector3> takenPos = new List<Vector3>(); //all of taken pre-def pos


		GameObject[] BuildingList = GameObject.FindGameObjectsWithTag("AIBuilding");
		foreach(GameObject abuilding in BuildingList)
		{
			takenPos.Add(abuilding.transform.position);
		}

		foreach(Vector3 v3 in alldeployablepos)
		{
			if(!takenPos.Contains(v3))
			{
				deployablePos.Add(v3);
			}
		}


		return deployablePos;

	}

	/// <summary>
	/// The decision is reset to Nothing afterwards, so each draw builds at most once, even when the
	/// build fails.
	/// </summary>
	private void AIBuildingOperation(){

		//call building decision
		BuildinOrMech bOrm = new BuildinOrMech();
		AIBuildingDecision abdecision = bOrm.BuildingDecision(adatamanger);
		switch(abdecision)
		{
		case AIBuildingDecision.BuildBuilding:
			//build a building
			CreateBuildingOperation();
			break;
		case AIBuildingDecision.BuildMech:
			//build a mech
			//pull out a random mech based on AI type
			//flow --> buildbuilding ---> self invoke to building ---> add the transform to deployable
			//call this after deploybale is contained
			MechBuildingOperation();
			break;
		}

		adecision = AIDecisions.Nothing;//reset decision
		}

	private void CreateBuildingOperation()//this will invoke building process
	{
		createBuilding cB = new createBuilding();
		cB.initBuildingProcess(adatamanger, this);
		}

	private void MechBuildingOperation(){
		mechBuilding mB = new mechBuilding();
		mB.initMechBuilding(adatamanger, this);
		}

	private void MissileAttackOperation(){

		AILaunchMissile aLaunchMissile = new AILaunchMissile();
		aLaunchMissile.LaunchSeuqence(adatamanger,this);
		}

	private void MechLaunchingOperation(){
		AIMechLaunch aLaunchMech = new AIMechLaunch();
		aLaunchMech.MechLaunchSeqence(adatamanger, this);
		}

	/// <summary>
	/// The early return leaves adecision as Offensive, so the attack is retried every fixed step
	/// until launching is allowed or the next draw replaces it.
	/// </summary>
	private void AIAttackOperation() {

		//no matter what, ai will not attack if 1. it does not have resources to launch a mech. 2. it is under attack. 
		if(!aMechOffensiveMonitor.CanILaunch() || isUnderAttack)return;
		//figyre out which attack style to chose
		AIAttackStyle attStyle = new AIAttackStyle();
		AIAtkStyle aTackStyle = attStyle.DecideAttackStyle ();

		switch(aTackStyle)
		{
		case AIAtkStyle.Missile:
			MissileAttackOperation();
			break;
		case AIAtkStyle.Mech:
			//attack with the mech
			MechLaunchingOperation();
			break;
		}

		adecision = AIDecisions.Nothing;
	}
		
	//value change function
	public void IncreaseAIMaterialAddAmount(int amount)
	{
		AIMaterial.IncreaseAddAmount(amount);
	}
	public void DecreaseAIMaterialAddAmount(int amount)
	{

		AIMaterial.DecreaseAddAmount(amount);

	}
	public void IncreaseAIMaterialCapacity(int amount)
	{
		AIMaterial.IncreaseCapacity(amount);
	}
	public void DecreaseAIMaterialCapacity(int amount)
	{

		AIMaterial.DecreaseCapacity(amount);

	}
	public void IncreaseAIEnergyAddAmount(int amount)
	{
		AIEnergy.IncreaseAddAmount(amount);
	}
	public void DecreaseAIEnergyAddAmount(int amount)
	{

		AIEnergy.DecreaseAddAmount(amount);

	}
	public void IncreaseAIEnergyCapacity(int amount)
	{
		AIEnergy.IncreaseCapacity(amount);
	}
	public void DecreaseAIEnergyCapacity(int amount)
	{

		AIEnergy.DecreaseCapacity(amount);

	}

	/// <summary>
	/// Returns the counter's result; callers treat false as "cannot afford" and abandon the action.
	/// </summary>
	public bool DeductCurrentMaterial(int amount)
	{
		return AIMaterial.DeductResource(amount);
	}

	public bool DeductCurrentEnergy(int amount)
	{
		return AIEnergy.DeductResource(amount);
	}

	public void incomingMissile (){

		acontrol.IncomingMissileMsg ();
	}

	/// <summary>
	/// Besides the message, it sets the player-under-attack flag on the battle controller.
	/// </summary>
	public void incomingMech (){

		acontrol.IncomingMechMsg();
		this.gameObject.GetComponent<_battleCtrl_mk2>().isPlayerUnderAttack = true;
	}

	public OffensiveMonitor getOffensiveMonitor (){
		return aMechOffensiveMonitor;
	}

	public void DeductOffensiveMech (){

		aMechOffensiveMonitor.deductLaunchingCount();
	}

	public bool isAIUnderAttack {
		get{ return isUnderAttack;}
		set{ isUnderAttack = value;}
	}
}
