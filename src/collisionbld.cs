using UnityEngine;

public class collisionbld : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Logs each first contact; needs a Collider, plus a Rigidbody on one side.
	/// </summary>
	void OnCollisionEnter(Collision collision) {
		Debug.Log("hit");
	}
}
