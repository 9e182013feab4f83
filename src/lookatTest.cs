using UnityEngine;

public class lookatTest : MonoBehaviour {
	public Transform lookTarget;
	public Transform origin;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		GroundTracking();
	}

	private void GroundTracking(){
		//look at target
		Vector3 relativePos = origin.InverseTransformPoint(lookTarget.position);
		float targetAngle = Mathf.Atan2(relativePos.x, relativePos.y) * Mathf.Rad2Deg;
		origin.Rotate(0,0, (targetAngle*Time.deltaTime*2));
	}

}
