/*
 * On a left-click release that hits a collider, instantiates a copy of mech at the hit point and
 * keeps only the newest copy in mechModel. From then on, each frame steers that copy toward
 * target: beyond 10 units it turns its heading toward the target and moves forward at movingSpeed,
 * and within 10 units it only faces the target.
 */
using UnityEngine;

public class testScript : MonoBehaviour {
	//test for rotate the mech and move forward
	public Transform mech;
	public Transform target;
	private GameObject mechModel;
	private float movingSpeed;
	// Use this for initialization
	void Start () {
		movingSpeed = 10;
	}
	
	// Update is called once per frame
	void Update () {
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Input.GetMouseButtonUp(0) && Physics.Raycast(ray, out hit, Mathf.Infinity))
		{
			
			mechModel = (GameObject)Instantiate(mech.gameObject,hit.point,Quaternion.identity);
		}
		
		if(mechModel != null){
			movement();	
		}

	}

	void movement(){
		
		if(Vector3.Distance(mechModel.transform.position,target.position) < 10){
			mechModel.transform.LookAt(target);
		}else{
			Vector3 a = target.position - mechModel.transform.position;
			// The vertical offset is zeroed, so the mech turns only around its up axis and stays
			// level.
			Quaternion AngleDeadAhead = Quaternion.LookRotation(new Vector3(a.x,0,a.z));
			// The turn covers a deltaTime × 10 share of the remaining angle each frame, while the
			// mech moves along its own forward axis.
			mechModel.transform.localRotation = Quaternion.Slerp(mechModel.transform.rotation, AngleDeadAhead, Time.deltaTime * movingSpeed);
			mechModel.transform.Translate( Vector3.forward* movingSpeed * Time.deltaTime );
		}
	}
}
