/*
 * Plays a movement animation, and every four seconds of frame time picks a random value of a
 * private four-value enum, maps it to an animation name and blends that clip in. Update checks the
 * timer before ticking it, so the pick happens on the first frame after more than four seconds
 * have built up.
 */
using UnityEngine;

public class blendingTest : MonoBehaviour
{
		private enum MechBattleMovementStatus
		{
				Forward,
				Back,
				StrafeLeft,
				StafeRight
		}

		private MechBattleMovementStatus amovement;

		private string animName;
		private timer testtimer;


		void Start ()
		{
				animName = "moveforward";
				animation.Play (animName);

				testtimer = new timer ();
				testtimer.initTime (4);
		}

		void Update ()
		{
				if (testtimer.DoneTImeCounting ()) {
						setmovement ();
						testtimer.resetTimer ();
				} else {
						testtimer.TickTock ();
				}

				animation.Play (animName);
		}

		private void  setmovement ()
		{
				System.Array values = System.Enum.GetValues (typeof(MechBattleMovementStatus));
				// The integer Random.Range leaves out its upper bound, so the index runs from 0 to
				// 3 over the four values.
				amovement = (MechBattleMovementStatus)values.GetValue (UnityEngine.Random.Range (0, values.Length));

				switch (amovement) {
				case MechBattleMovementStatus.Forward:
						animName = "moveforward";
						break;
				case MechBattleMovementStatus.Back:
						animName = "movebackward";
						break;
				case MechBattleMovementStatus.StafeRight:
						animName = "moveright";
						break;
				case MechBattleMovementStatus.StrafeLeft:
						animName = "moveleft";
						break;
				}

				// Blends the chosen clip toward weight 0.15 over 0.5 seconds.
				animation.Blend (animName, 0.15f, 0.5f);
		}
}
