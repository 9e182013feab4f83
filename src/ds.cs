using UnityEngine;

public class ds : MonoBehaviour {
	public Transform origin;
	public Transform target;
	public Transform missile;


	private float distance;
	private Transform myMissile;
	private float aval;
	private float roX;
	private float starttime;
	
	// flag to lock lookat()
	private bool canmove;

	// Use this for initialization
	void Start () {
		//init
		distance = Vector3.Distance(origin.position, target.position);
		Vector3 center = (origin.position + target.position) / 2;

		myMissile = Instantiate(missile) as Transform;
		myMissile.position = origin.position;
	}
	
	// LateUpdate is called once per frame
	void LateUpdate () {
		if(Input.GetMouseButtonUp(0)){
			canmove = true;
			starttime = Time.time;
		}

		if(canmove){
			// define center
			Vector3 center = (origin.position + target.position) * 0.5F;
			// Move center in -Y direction
			center -= new Vector3(0, 1, 0);
			
			// Interplate over the arc relative to center
			Vector3 originRelCenter= origin.position - center;
			Vector3 targetRelCenter = target.position - center;

			// The flight spans 5 seconds and is not stopped at the end, so Slerp's clamp holds the
			// missile on the target.
			float progress = (Time.time - starttime)/5f;

			Vector3 newpos = Vector3.Slerp(originRelCenter, targetRelCenter, progress);

			Vector3 dirpos = newpos + center - myMissile.position;

			// Faces the step about to be taken; if the step is zero, LookRotation logs a warning.
			myMissile.rotation = Quaternion.LookRotation(dirpos);

			// and move it to the calculated position
			myMissile.position =  newpos;
			// Slerp works relative to the pivot, so the pivot is added back to get a world
			// position.
			myMissile.position += center;


		}
		

	}
}
