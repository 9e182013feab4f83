/*
 * Places a mech under construction at a mech bay and hands the mech over when its build time ends.
 * `init` stores the mech data and marks the bay as unable to start another build. It also starts a
 * timer with `MechBuildingTime`, sets this object's tag from the side, and may play the build
 * sound. `FixedUpdate` ticks the timer; when it is done, `setUpMech` gives the mech to the bay and
 * attaches its behaviour. If the bay object disappears first, `killThis` removes both the pending
 * mech and this object.
 */
using UnityEngine;

public class MecYardBehavior : MonoBehaviour {
	
	private _battleCtrl_mk2 acontrl;
	private MechInfo amech;
	private timer atimer;
	private _bld_Mechbay amechbay;
	private Side mySide;
	private Transform InstancedMech;
	private GameObject MbayModel;
	
	private int bldHealth;
	
	public void init(MechInfo amechinfo , Side aside , Transform mechmodel,_bld_Mechbay ambayBehavior)
	{
		amech = amechinfo;
		acontrl = FindObjectOfType(typeof(_battleCtrl_mk2)) as _battleCtrl_mk2;
		atimer = new timer();
		atimer.initTime (amech.MechBuildingTime);
		amechbay = ambayBehavior;
		MbayModel = amechbay.gameObject;
		// The bay is blocked from starting another mech while this build is pending.
		amechbay.CanThisBuildMech = false;
		InstancedMech = mechmodel;
		mySide = aside;	
		// The tag is set on this object first and copied to the mech in setUpMech.
		if (aside == Side.Player) {
			tag = "FriendlyMech";
				} else {
			tag = "AIMech";
				}
		
		soundPlayer MechbuildPlayer = new soundPlayer();
		MechbuildPlayer.assignSource(gameObject.GetComponent<AudioSource>());
		bool soundAnswer = acontrl.getDataManager().checkFXSoundSetting();
		// An AI-side build stays silent unless the camera is on the AI side, matching the
		// construction-site rule.
		if(mySide == Side.AI)
		{
			if(acontrl.getCamSide()!=Side.AI)
			{
				soundAnswer = false;
			}
			
		}
		
		
		if (soundAnswer == true) {
			MechbuildPlayer.playAudio();
				}
	}
	
	void FixedUpdate()
	{
		
		// If the bay is destroyed mid-build, the unfinished mech is removed too; killThis destroys
		// this object at the end of the frame, so the build stops here.
		if (MbayModel == null) {
						killThis ();
						return;
				}
		
		if (atimer.DoneTImeCounting() == false) {
			atimer.TickTock();
				}
		else if(atimer.DoneTImeCounting()==true)
		{
			setUpMech();		
		}
	}
	
	
	private void setUpMech()
	{
		// The bay is told a mech is present and may launch, and it receives the mech's transform
		// before the behaviour is attached.
		amechbay.CanThisBuildLaunch = true;
		amechbay.IsMechInBase = true;
		amechbay.MECH = InstancedMech;
		
							
		InstancedMech.gameObject.AddComponent<_mech_behavior>();
		// The mech's behaviour gets the mech data, the bay's getMechBay result and the side.
		InstancedMech.gameObject.GetComponent<_mech_behavior>().Init(amech, amechbay.getMechBay(), mySide);
		InstancedMech.tag = tag;
		// The builder object is removed; the mech itself stays, now owned by the bay.
		Destroy (gameObject);
	}
	
	private void killThis()
	{
		Destroy(InstancedMech.gameObject);
		Destroy (gameObject);
		
	}
	
	
	
}
