/*
 * On start, collects each transform in this object's hierarchy, itself included, whose name
 * contains "wep_hp", and logs those names after the names in AMechInfo.MechHPName so the two sets
 * can be compared.
 */
using UnityEngine;
using System.Collections.Generic;

public class hptest : MonoBehaviour {

	public MechInfo AMechInfo;
	private List<Transform> allHp;

	// Use this for initialization
	void Start () {
		allHp = new List<Transform>();
		Transform[] all = GetComponentsInChildren<Transform>();


		foreach(Transform b in all){
			if(b.name.Contains("wep_hp")){
				allHp.Add(b);
			}
		}

		foreach(string a in AMechInfo.MechHPName){
			Debug.Log("from mechifo " + a);
		}

		foreach(Transform a in allHp){
			Debug.Log("from mech " + a.name);
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
