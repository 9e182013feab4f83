/*
 * Turns a right-mouse drag or the first touch into one of eight swipe directions and pans the main
 * camera a fixed 150 units on the x/z plane. Each routine does one step per call, so it has to be
 * called every frame: it records the start and end points, classifies the swipe, sets a
 * destination and keeps easing the camera until it is within 1 unit. initPos, endPos,
 * aswipedirection, newCamPos and canmove carry this state between frames.
 */
using UnityEngine;

public class swipeControl  {
		private Vector2 initPos;
		private Vector2 endPos;

		private SwipeDirection aswipedirection = SwipeDirection.None;
		private float minSwipeLenth = 25;
		private float tweakfactor = 0.5f;

		private Vector3 newCamPos;
		private bool canmove;
		private float moveSpeed = 150;

		/// <summary>
		/// Captured when the object is constructed, so a main camera must already exist at that
		/// moment.
		/// </summary>
		private Camera cam = Camera.main;

		public swipeControl(){

		}
	  
		public void SwipeRoutinePC ()
		{
				if (Input.GetMouseButtonDown (1)) {
						initPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
				}

				if (Input.GetMouseButtonUp (1)) {
						endPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);

						SwipeDetection (initPos, endPos);
						SetCameraDestPos ();

				}

				if (canmove) {
			moveCamera();
				}
		}

		public void SwipeRoutineAndroid ()
		{
				// Needs at least one touch this frame, because indexing an empty touches array
				// throws.
				Touch touch = Input.touches [0];
		
				// The start is taken where the finger comes down, so a swipe that never pauses
				// still has its own start.
				if (touch.phase == TouchPhase.Began) {
						initPos = new Vector2 (touch.position.x, touch.position.y);
				}
		
				if (touch.phase == TouchPhase.Ended) {
						endPos = new Vector2 (touch.position.x, touch.position.y);
			
						SwipeDetection (initPos, endPos);
						SetCameraDestPos ();
			
				}

				if (canmove) {
						moveCamera ();
				}
		}
	
		private void SwipeDetection (Vector2 startPos, Vector2 SecondPos)
		{
				Vector2 dirVec = new Vector2 (SecondPos.x - startPos.x,SecondPos.y - startPos.y);
		
				// Drags shorter than 25 pixels count as no swipe; for example, a move of (10, 15)
				// has length about 18 and gives None.
				if (dirVec.magnitude < minSwipeLenth) {	
						aswipedirection = SwipeDirection.None;
						return ;
				}
		
				// After normalising, a cardinal direction needs its off-axis component inside
				// ±0.5, which is roughly within 30 degrees of the axis; for example, (100, 60)
				// becomes (0.86, 0.51), misses every cardinal test and falls to UpRIght.
				dirVec.Normalize ();
		
				if (dirVec.y > 0 && dirVec.x > -tweakfactor && dirVec.x < tweakfactor) {
						aswipedirection = SwipeDirection.Up;
				} else if (dirVec.y < 0 && dirVec.x > -tweakfactor && dirVec.x < tweakfactor) {
						aswipedirection = SwipeDirection.Down;
				} else if (dirVec.x < 0 && dirVec.y > -tweakfactor && dirVec.y < tweakfactor) {
			aswipedirection = SwipeDirection.Left;
				} else if (dirVec.x > 0 && dirVec.y > -tweakfactor && dirVec.y < tweakfactor) {
						aswipedirection = SwipeDirection.Right;
				} else if (dirVec.y > 0 && dirVec.x < 0) {
						aswipedirection = SwipeDirection.UpLeft;
				} else if (dirVec.y > 0 && dirVec.x > 0) {
						aswipedirection = SwipeDirection.UpRIght;	
				} else if (dirVec.y < 0 && dirVec.x < 0) {
			aswipedirection = SwipeDirection.DownLeft;
				} else if (dirVec.y < 0 && dirVec.x > 0) {
						aswipedirection = SwipeDirection.DownRight;
				} else {
						aswipedirection = SwipeDirection.None;
				}

				// The callers also call SetCameraDestPos after this; the camera has not moved in
				// between, so the second call yields the same destination.
				if (aswipedirection != SwipeDirection.None) {
						SetCameraDestPos ();
				}
		}
	
		private void SetCameraDestPos ()
		{
				if (aswipedirection == SwipeDirection.None) {
						return ;
				}

				float tox = 0;
				float toz = 0;
				// Height is kept from the current camera, so panning only changes x and z.
				float toy = Camera.main.transform.position.y;
		
				switch (aswipedirection) {
				// Screen directions map to world axes here: up moves toward -x, down toward +x,
				// left toward -z and right toward +z.
				case SwipeDirection.Up:
						tox = cam.transform.position.x - moveSpeed;
						toz = cam.transform.position.z;
						break;
				case SwipeDirection.Down:
						tox = cam.transform.position.x + moveSpeed;
						toz = cam.transform.position.z;
						break;
				case SwipeDirection.Left:
						tox = cam.transform.position.x;
						toz = cam.transform.position.z -moveSpeed;
						break;
				case SwipeDirection.Right:
						tox = cam.transform.position.x ;
						toz = cam.transform.position.z + moveSpeed;
						break;
				case SwipeDirection.UpLeft:
						tox = cam.transform.position.x - moveSpeed;
						toz = cam.transform.position.z - moveSpeed;
						break;
				case SwipeDirection.UpRIght:
						tox = cam.transform.position.x - moveSpeed ;
						toz = cam.transform.position.z + moveSpeed;
						break;
				case SwipeDirection.DownLeft:
						tox = cam.transform.position.x + moveSpeed ;
						toz = cam.transform.position.z - moveSpeed;
						break;
				case SwipeDirection.DownRight:
						tox = cam.transform.position.x + moveSpeed;
						toz = cam.transform.position.z + moveSpeed;
						break;
		  
				}

				newCamPos = new Vector3 (tox, toy, toz);

				canmove = true;
		}

		private void moveCamera ()
		{
				// Each frame covers a deltaTime × 15 share of the remaining gap, so the motion
				// eases out; at 60 fps about a quarter of the gap closes per frame.
				cam.transform.position = Vector3.Lerp (cam.transform.position, newCamPos, Time.deltaTime * 15);

				float dis = Vector3.Distance (cam.transform.position, newCamPos);

				// Lerping never quite reaches the target, so motion stops once the camera is
				// within 1 unit.
				if (dis <= 1) {
						canmove = false;
				}
		}

		/// <summary>
		/// None is assigned explicitly as the starting value, since it is not the enum's first
		/// member.
		/// </summary>
		private enum SwipeDirection
		{
				Up,
				Down,
				Left,
				Right,
				None,
				UpLeft,
				UpRIght,
				DownLeft,
				DownRight
		}

}
