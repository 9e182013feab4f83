using UnityEngine;

/// <summary>
/// Draws Build or Offensive from difficulty thresholds, e.g. Easy: 0..75 builds, 76..100 attacks.
/// </summary>
public class aiaction {

	private AIDecisions aDecision;
	private int[] DecisionProbability = new int[2];

	public aiaction()
	{}

	public AIDecisions DecideAIaction (dataManager adatamanager){//it returns the action
		//probability calculation
		//or basd on the case

		//based on the difficulity, make a decision
		switch (adatamanager.getMissionDifficulity()) {
			case MissionDifficulty.Easy:
			DecisionProbability[0]= 75;//to 75 -> build
			DecisionProbability[1]= 100;//above-> offensive
				break;
			case MissionDifficulty.Medium:
			DecisionProbability[0]=60;//to 60 -> build
			DecisionProbability[1]=100;//above-> offensive
				break;
			case MissionDifficulty.Hard:
			DecisionProbability[0]=55;//to 55 -> build
			DecisionProbability[1]=100;//above-> offensive
				break;
			}
		getAction();
		return aDecision;
	}

	/// <summary>
	/// Range(0,101) gives 0..100 inclusive. Both bands together cover the full range, so every roll
	/// is assigned.
	/// </summary>
	private void getAction(){

		int PRand = UnityEngine.Random.Range (0, 101);
		if( PRand <=DecisionProbability[0])
		{
			aDecision = AIDecisions.Build;
		}
		
		if( PRand > DecisionProbability[0] && PRand <=DecisionProbability[1])
		{
			aDecision = AIDecisions.Offensive;
		}
	}

}
