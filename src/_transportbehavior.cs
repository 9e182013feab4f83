/*
 * Flies a transport that carries one mech. It moves to the pickup point, lowers a crane, attaches
 * the mech and lifts it, flies to the destination, lowers the mech until it reports ground
 * contact, releases it, then flies off and is destroyed after a timer. init must be called first,
 * because it sets the mech, positions, crane, sound and battle controller that LateUpdate reads.
 * LateUpdate tests each phase in order, so one frame can fall through into the next phase.
 */
using UnityEngine;

public class _transportbehavior : MonoBehaviour {
	private enum CraneAction {Up, Down, Stay};
	private enum TransportStatus{enrouteToPickup, PickingUp, EnrouteToDest, Dropingoff, LeavingScene};
	private Vector3 pickupPos, dropoffPos,  CranePickUpPosition, CraneDropoffPosition;	
	private Transform Crane;

	private float speed , transitSpeed, defaultcraneY;
	private Transform MyMech;
	private timer destroytimer;
	private int health;

	private bool Returning, hasNotified;
	
	private string mechTag, transitTag, enemyWeaponTag;
	
	private TransportStatus atranspotstatus;
	private CraneAction acranceaction;
	private Side mySide;
	private soundPlayer expSound;

	private _battleCtrl_mk2 acontrl;

	//using a crane assigned to the transporter, drop this mech off at the destination
	//this is a two stage process, and after the drop off is completed the transport
	//leaves the scene
	public void init(Vector3 mechpos, Vector3 destPos, Transform mechtopickup, Side aSide, 
	                 bool isReturning = false){	
		// A returning transport skips the flight to pickupPos. It starts in PickingUp with the
		// crane going down and notifies the mech once while lifting.
		Returning  = isReturning;
		health = 8000;
		
		pickupPos = mechpos;
		dropoffPos = destPos;
		speed = 100f;
		transitSpeed = speed * 5f;
		MyMech = mechtopickup;
		mySide = aSide;
		
		
		Transform[] bonecomponents = this.transform.GetComponentsInChildren<Transform>();
		
		// The mech's own tag is saved here so it can be restored after drop-off, since the tag is
		// swapped to InTransit while the mech is carried.
		mechTag = MyMech.tag;
		transitTag = "InTransit";

		hasNotified = false;
		
		foreach(Transform abone in bonecomponents){
			if(abone.name == "crane_bone"){
				Crane = abone;
				defaultcraneY = Crane.position.y;
			}
		}
		
		if(!isReturning){
			acranceaction =  CraneAction.Stay;
			atranspotstatus = TransportStatus.enrouteToPickup;
		}else{
			acranceaction = CraneAction.Down;
			atranspotstatus = TransportStatus.PickingUp;
		}
		
		destroytimer = new timer();
		destroytimer.initTime(3);

		float mechHeight = MyMech.GetComponent<BoxCollider>().bounds.max.y;
		
		float mechPosHeight = mechHeight * 0.75f;
		
		// Pickup height is 75% of the mech collider's top, so a top of 20 gives 15. Drop-off
		// height is dropoffPos.y minus 50 plus that value, so a dropoffPos.y of 100 gives 65.
		float dropOffPosHeight = dropoffPos.y - 50 + mechPosHeight;
		
		CranePickUpPosition = new Vector3(pickupPos.x, mechPosHeight, pickupPos.z);
		CraneDropoffPosition = new Vector3(dropoffPos.x, dropOffPosHeight, dropoffPos.z);
		
		if(mySide == Side.Player){
			enemyWeaponTag = "AIWeapon";
		}else if (mySide == Side.AI){
			enemyWeaponTag = "FriendlyWeapon";
		}
		
		expSound = new soundPlayer();
		expSound.assignSource(gameObject.GetComponent<AudioSource>());

		acontrl = GameObject.FindGameObjectWithTag("ScnControl").
														GetComponent<_battleCtrl_mk2>();

	}

	//1. enroute to pickup
	//2. enroute to dest
	//3. drop off at dest
	private void LateUpdate () {
		if(acontrl.getGameStatus() == GameStatus.Pause){
			return ;
		}	
		
		//failsafe
		if(MyMech == null && atranspotstatus != TransportStatus.Dropingoff){
			abortTransport();	
		}

		if(atranspotstatus == TransportStatus.enrouteToPickup){
			float distToPickupTarget = Vector3.Distance(gameObject.transform.position, pickupPos);
			gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, 
			                                                    pickupPos, 
			                                                    speed * Time.deltaTime);
			
			// Distance is taken before the move, so the phase changes on the frame after
			// MoveTowards lands exactly on pickupPos.
			if(distToPickupTarget <= 0){
				atranspotstatus = TransportStatus.PickingUp;
				acranceaction = CraneAction.Down;
			                      
				MyMech.tag = transitTag;
				
			}
		}
		
		if(atranspotstatus == TransportStatus.PickingUp){			
			if(acranceaction == CraneAction.Down){
				bool isDoneCraneDrop = dropCrane(CranePickUpPosition.y);
				
				if(isDoneCraneDrop){
					// Freezing the mech's position and rotation lets it ride as a child of the
					// crane without its rigidbody moving it.
					MyMech.rigidbody.constraints =  RigidbodyConstraints.FreezePosition 
												 | RigidbodyConstraints.FreezeRotationX
												 | RigidbodyConstraints.FreezeRotationY
												 | RigidbodyConstraints.FreezeRotationZ;
					MyMech.GetComponent<SphereCollider>().enabled = false;
					
					acranceaction = CraneAction.Up;
					//mech parent to crane
					MyMech.parent = Crane;
					MyMech.GetComponent<_mech_behavior>().MECHSTATUS = MechStatus.InTransit;
				}
			}
			
			if(acranceaction == CraneAction.Up){
				bool isDoneCraneLift = liftCrane();
				if(isDoneCraneLift){
					acranceaction = CraneAction.Stay;
					atranspotstatus = TransportStatus.EnrouteToDest;	
				}	


				if(Returning && !hasNotified){
					MyMech.GetComponent<_mech_behavior>().ExitOffensiveOperationNotification();
					hasNotified = true;
				}
			}	
		}
		
		if(atranspotstatus == TransportStatus.EnrouteToDest){			
			float distToDestTarget = Vector3.Distance(gameObject.transform.position, dropoffPos);
			gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position,
			                                                    dropoffPos, 
			                                                    Time.deltaTime * transitSpeed);
			
			if(distToDestTarget <= 0){
				//this is to confirmn the mech position is above the ground before dropping it off
				//can't merge this with the drop off operation, because during the retrun trip
				//that checking of ground collision is faulty
				atranspotstatus = TransportStatus.Dropingoff;
				acranceaction = CraneAction.Down;
				MyMech.GetComponent<_mech_behavior>().CheckForGroundCollision();
			}
		}
		
		if(atranspotstatus == TransportStatus.Dropingoff){
			if(acranceaction == CraneAction.Down){
			// In this phase dropCrane ignores the height argument and stops when the mech reports
			// ground contact.
			bool isDoneCraneDrop = dropCrane(CraneDropoffPosition.y);
				
				if(isDoneCraneDrop){
					// dropCrane also returns true when the mech vanished mid-drop, so the
					// transport leaves here instead of touching it.
					if(MyMech == null){
						abortTransport();
						return ;
					}

					if(MyMech.parent != null)
						MyMech.parent = null;

					if(!Returning){
						MyMech.GetComponent<_mech_behavior>().getTarget(MyMech.transform.position);
						if(mySide == Side.Player){
							//NOTIFY FRIENDLY PLAYER MECH deployment
							acontrl.MechDeploymentNotification();
						}
					}
					else{
						MyMech.GetComponent<_mech_behavior>().MECHSTATUS = MechStatus.Idling;
						MyMech.GetComponent<_mech_behavior>().MechReturned();
					}
					
					MyMech.GetComponent<SphereCollider>().enabled = true;
					// Constraints are cleared, then the rotation freezes are restored, so the
					// released mech can move but is not rotated by physics.
					MyMech.rigidbody.constraints = RigidbodyConstraints.None;
					MyMech.rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | 
															RigidbodyConstraints.FreezeRotationY | 
														RigidbodyConstraints.FreezeRotationZ;

					MyMech.tag = mechTag;
					
					// Clearing the reference keeps a later kill of this transport from killing the
					// released mech in destryTransport.
					MyMech = null;
					
					acranceaction = CraneAction.Up;
				}
			}
			if(acranceaction == CraneAction.Up){
				bool isDoneCraneLift = liftCrane();
				if(isDoneCraneLift){
					acranceaction = CraneAction.Stay;
					atranspotstatus = TransportStatus.LeavingScene;
				}
			}
			
		} 	
		
		
		if(atranspotstatus == TransportStatus.LeavingScene){
			transform.Translate(Vector3.forward * Time.deltaTime * transitSpeed);
			// The transport flies forward each frame until the timer set to 3 in init finishes,
			// then destroys itself.
			if(!destroytimer.DoneTImeCounting()){
				destroytimer.TickTock();
				
			}else{
				Destroy(gameObject);
			}
			
		}
	}
	
	
	//descends the crane
	private bool dropCrane(float dropHeight){
		bool isDone = false;

		//sudden transport destruction, transportbehavior should stay
		//and leave the scene
		if(MyMech == null){
			isDone = true;	
		}
		
		if(MyMech != null){
			float newheight;
			Vector3 newpos;
			newheight = Crane.localPosition.y - Time.deltaTime * 80;
			newpos = new Vector3(Crane.localPosition.x,  newheight, Crane.localPosition.z);
			Crane.localPosition = newpos;
			

			if(atranspotstatus == TransportStatus.Dropingoff){
				if(MyMech.GetComponent<_mech_behavior>().IsMechOnGround()){
					isDone = true;
				}
			}else if(Crane.position.y <= dropHeight){
				isDone = true;	
			}
		}
		
		return isDone;
	}
	
	//lifts the crane up
	private bool liftCrane(){
		bool isDone = false;
		float newheight;
		Vector3 newpos;
		newheight = Crane.localPosition.y + (Time.deltaTime * 80);
		newpos = new Vector3(Crane.localPosition.x,  newheight, Crane.localPosition.z);
		Crane.localPosition = newpos;
		

		// Lifting ends once the crane is no more than 40 units below the bottom of the transport's
		// collider.
		if(Crane.position.y >= gameObject.collider.bounds.min.y - 40.0f ){
			isDone = true;
		}

		return isDone;
	}

	private void destryTransport(){
		// An AI transport plays its explosion sound only when the FX setting is on and the camera
		// side is AI or Player. Other transports follow the setting alone.
		bool shoudPlaySound = acontrl.getDataManager().checkFXSoundSetting();
		
		if(mySide == Side.AI && acontrl.getCamSide() != Side.AI){
			shoudPlaySound = false;
		}
		
		if(mySide == Side.AI && acontrl.getCamSide() == Side.Player && 
		   acontrl.getDataManager().checkFXSoundSetting()){
			shoudPlaySound = true;
		}
	
		if(shoudPlaySound){
			expSound.playAudio();
		}

		GameObject explosionFX = (GameObject) Instantiate(Resources.Load ("ArtAsset/FX/exp_large"),
								transform.position, Quaternion.identity);

		if(MyMech != null){
			MyMech.GetComponent<_mech_behavior>().killMech();
		}
		
		Destroy(gameObject);
	}

	public void abortTransport(){
		
		atranspotstatus = TransportStatus.LeavingScene;
		
    }
	
	public void ApplyDamage(int damage){	
		// Damage is ignored during both crane phases, so the transport cannot be destroyed while
		// the mech is being hooked, lifted or lowered.
		if(atranspotstatus == TransportStatus.Dropingoff ||
		   atranspotstatus == TransportStatus.PickingUp){
			return;
		}
		
		health -= damage;
				
		// Health starts at 8000 in init; once it reaches zero, the carried mech, if there is one,
		// is killed along with the transport.
		if(health <= 0){
			destryTransport();
		}
	}
	
}
