using UnityEngine;

public class MisslAtkTest : MonoBehaviour {
	public Transform target;
	public Transform offensiveBuilding;
	private _bld_offensive anoffensive;

	// Use this for initialization
	void Start () {
		anoffensive = offensiveBuilding.GetComponent<_bld_offensive>();
	}
	
	// Update is called once per frame
	void Update () {
		// Each left-click release aims the building at the target and fires once.
		if(Input.GetMouseButtonUp(0)){
			anoffensive.setTargetPos(target.position);
			anoffensive.LaunchWeapon();
		}
	}
}
