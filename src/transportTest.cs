/*
 * On each left-mouse release, creates a _transportlauncher and starts a player-side transport
 * carrying pickModel from the pickModel position to a point 320 units past dropoffModel along z.
 * Both points are read once in Start, so moving the models afterwards does not change the route.
 */
using UnityEngine;

public class transportTest : MonoBehaviour {
		private enum action{
			pickPositon,
			callTransport,
			nothing
		}

		private action testaction;

		public Transform pickModel;
		public Transform dropoffModel;
		public Transform aiSpawnPoint;
		public Transform friendlySpawnPoint;
		public Side side;
	
		private Camera cam;
		private Vector3 defaultCamPos;
		private Vector3 defaultRot;

		private Vector3 aiIslandCamPos;
		private Vector3 aiRot;
		private Vector3 pickuppos ;
		private Vector3 dropoffPos ; 
	
		_transportlauncher anewlaunch;
	
		// Use this for initialization
		void Start () {
		
			pickuppos =  pickModel.position;
			// The drop-off keeps the model's x and y and shifts only z by 320.
			dropoffPos = new Vector3(dropoffModel.position.x,dropoffModel.position.y,(dropoffModel.position.z + 320));
			
		}
		
		// Update is called once per frame
		void Update () {

			if(Input.GetMouseButtonUp(0)){

				_transportlauncher anewlaunch = new _transportlauncher();
				anewlaunch.init(pickuppos,dropoffPos,pickModel,Side.Player,false);
			}


		}
}
