using UnityEngine;

public class buildingToggleTest : MonoBehaviour {
	private buildingToggles anewtoggle;
	private bool isShowiing;

	// Use this for initialization
	void Start () {
		anewtoggle = new buildingToggles();
		isShowiing = true;
	}
	
	// Update is called once per frame
	void Update () {
		// Only flips the flag; the toggle object is created but never called here.
		if(Input.GetMouseButtonUp(0)){

			if(isShowiing){
				isShowiing = false;
			}else if(!isShowiing){
				isShowiing = true;
			}
		}
	}
}
