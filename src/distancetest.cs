/*
 * On mouse-button release, logs the transform in targetlist nearest to origin; the search starts
 * from a cap of 1000, so when nothing is closer than 1000 units it logs null.
 */
using UnityEngine;
using System.Collections.Generic;

public class distancetest : MonoBehaviour {
	public Transform origin;
	public List<Transform> targetlist;

	void Update () {
		if(Input.GetMouseButtonUp(0)){
			checkDistance();
		}
	}
	

	void checkDistance(){

		float mindis = 1000;
		Transform nearest = null;

		foreach(Transform a in targetlist){
			float newdis = Vector3.Distance(origin.position,a.position);
			if(newdis < mindis){
				mindis = newdis;
				nearest = a;
			}

		}

		Debug.Log(nearest);
	}
}
