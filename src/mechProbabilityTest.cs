/*
 * Creates a new mechBuilding on each left-mouse release and keeps no reference to it.
 */
using UnityEngine;

public class mechProbabilityTest : MonoBehaviour {

	void Update () {
		if(Input.GetMouseButtonUp(0)){
			mechBuilding abld = new mechBuilding();
		}
	}
}
