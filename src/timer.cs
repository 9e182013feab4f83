/*
 * Counts frame time toward a goal. initTime sets the goal and zeroes the count, TickTock adds
 * Time.deltaTime on each call, DoneTImeCounting reports whether the count has passed the goal, and
 * resetTimer zeroes the count. Time only builds up while TickTock is being called.
 */
using UnityEngine;

public class timer  {
		

		private float GoalTime;
		private float currentTime;
		private bool isTimeUp;

		public timer(){
				
		}	
	
		public void initTime (float goalTime)
		{
				setGoalTime (goalTime);
				currentTime = 0;
		}


		public void setGoalTime (float atime)
		{
				GoalTime = atime;
		}
	
		public void  TickTock ()
		{
				currentTime += Time.deltaTime;
		}


		public bool DoneTImeCounting ()
		{
				// The comparison is strict: with a goal of 4, a count of exactly 4.0 is not yet
				// done.
				if (currentTime > GoalTime) {
						isTimeUp = true;
				} else {
						isTimeUp = false;
				}

				return isTimeUp;
		}

		public void  resetTimer ()
		{
				currentTime = 0;
				isTimeUp = false;
		}
}
