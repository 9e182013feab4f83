/*
 * Spawns one missile at the attacker, then flies it from the attacker to the target with
 * Vector3.Slerp, using the real time since firing divided by flyTime as the fraction. fire and
 * fireTime carry the flight between frames, and oldPos holds the last position so the missile can
 * face its previous step. Once the fraction passes 1, the missile goes back onto the attacker and
 * is parented to it.
 */
using UnityEngine;

public class Missile_z : MonoBehaviour
{
		public Transform attacker;
		public Transform target;
		public Transform missile;
		public float flyTime = 1;
		
		private Transform myMissile;
		private Vector3 tempPos;
		private bool fire;
		private float fireTime;
		private Vector3 oldPos;
		
		void Start ()
		{
				myMissile = (Transform)Instantiate (missile, attacker.position, attacker.rotation);
		}

		void Update ()
		{
				if (Input.GetButton ("Fire1")) {
						fire = true;
						// This is restamped on every frame the button is held, so the flight only
						// moves forward after release; with flyTime 1, the missile reaches the
						// target about one second later.
						fireTime = Time.realtimeSinceStartup;
				}
		 
				if (fire) {
						myMissile.position = Vector3.Slerp (attacker.position,target.position, (Time.realtimeSinceStartup - fireTime)/flyTime);
						Debug.Log ((Time.realtimeSinceStartup - fireTime)/flyTime);
						Debug.DrawRay(myMissile.position,oldPos - myMissile.position);
						// Faces back along the last step; on the first frame oldPos is still zero. With no
						// step (Fire1 held at the attacker) the facing stays.
						if (oldPos != myMissile.position) {
								myMissile.rotation = Quaternion.LookRotation (oldPos - myMissile.position);
						}
						oldPos = myMissile.position;
			
						// Slerp clamps the fraction at 1, so the missile sits on the target until
						// the fraction goes past 1 and this reset runs.
						if ((Time.realtimeSinceStartup - fireTime)/flyTime > 1) {
								fire = false;
								myMissile.position = attacker.position;
								myMissile.rotation = attacker.rotation;
								myMissile.parent = attacker;
						}
			 
				}
		}
}
