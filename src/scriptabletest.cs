/*
 * On start, enables the battle controller, sets the dataManager to mission detail -2 and slot 0,
 * and adds mechConstruction_tes to this object, which then finds that controller and dataManager
 * in its own Start. killCommandCenter works on the list that getCommandcenters fills with every
 * friendly building.
 */
using UnityEngine;
using System.Collections.Generic;

public class scriptabletest : MonoBehaviour {
	//Test Script for random MECH completion
	private bool hasLoadBattleCtrl;
	private List<GameObject> CommandCenters = new List<GameObject>();

	// Use this for initialization
	void Start () {

		_battleCtrl_mk2 abattlecontrol = FindObjectOfType(typeof(_battleCtrl_mk2)) as _battleCtrl_mk2;
		abattlecontrol.enabled = true;

		MissionData amissiondata  = Resources.Load("Units/Mission/Mission_-2") as MissionData;
		dataManager data =  FindObjectOfType(typeof(dataManager)) as dataManager;
		data.setCurrentMissionDetail(-2);
		data.CurrentSlot = 0;

		hasLoadBattleCtrl = false;
	
		// The added component's Start runs later, after the mission data above is already set.
		gameObject.AddComponent<mechConstruction_tes>();

	}

	void disableAI(){
		_ai_behavior anai = FindObjectOfType(typeof(_ai_behavior)) as _ai_behavior;
		anai.enabled = false;
	}

	void getCommandcenters(){
		GameObject[] friendlyBuildings = GameObject.FindGameObjectsWithTag("FriendlyBuilding");
		// Replaced on each call, so it reflects only the friendly buildings present at that
		// moment.
		CommandCenters = new List<GameObject>();
		foreach(GameObject a in  friendlyBuildings){
			CommandCenters.Add(a);
		}
	}
	void killCommandCenter(){
		// Needs a non-empty list; the entry is removed before it is damaged, so each call takes
		// the next building.
		GameObject anewCommand  = CommandCenters[0];
		CommandCenters.RemoveAt(0);
		anewCommand.GetComponent<bld_Special>().ApplyDamage(10000);
	}


}
