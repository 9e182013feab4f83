/*
 * Tracks up to two optional level objectives, a resource goal and a countdown, and shows them in a
 * collapsible on-screen panel. initObjectives must run first: it sorts the panel's child elements
 * into two groups by name, records which goals are active and opens the panel when at least one
 * goal exists. The caller then forwards clicks to ObjectiveOperation, calls TimeOperation every
 * tick, sets PlayerResources and calls UpdateObjectives to refresh the text. iSTimeUp reports when
 * the countdown has reached 0:00.
 */
using UnityEngine;
using System.Collections.Generic;

public class extraObjectives{

	/// <summary>
	/// Starts at the enum's default until initObjectives opens the panel; with no objectives the
	/// toggle button then matches neither branch in ObjectiveOperation.
	/// </summary>
	MenuToggle currentToggle;
	GUITexture ExtraObjectiveToggle;

	List<GUIElement> ExtraObjective_01;
	List<GUIElement> ExtraObjective_02;

	GUIText Objective01_text;
	GUIText Objective02_text;
	
	int  ResourceGoal;
	/// <summary>
	/// Read by updateTime as whole minutes, with TimeSecond holding the seconds part.
	/// </summary>
	float TimeLimit;
	int TimeSecond;
	/// <summary>
	/// 0, 1 or 2, one for each active goal; decides which text slots are filled and whether group
	/// 02 is shown.
	/// </summary>
	int objectiveCount;
	int currentResources;
	bool hasResourceGoal;
    bool hasTimeLimit;

    bool TimeUp;

	timer objectiveTimer;

	public void initObjectives(GameObject atogglegroup,int resoucegoal,float timelimit){
		GUIElement[] AllUIElements = atogglegroup.GetComponentsInChildren<GUIElement>();
		objectiveTimer = new timer();
		objectiveTimer.initTime(1f);

		ExtraObjective_01 = new List<GUIElement>();
		ExtraObjective_02 = new List<GUIElement>();

		objectiveCount = 0;

		if(resoucegoal > 0){

			hasResourceGoal = true;
			objectiveCount++;
			ResourceGoal = resoucegoal;
		}

		if(timelimit > 0f){

			hasTimeLimit = true;
			objectiveCount++;
			TimeLimit = timelimit;
			TimeSecond = 0;
		}

	

		// Grouping uses substring matching, so a name containing both "01" and "02" joins both
		// groups.
		foreach( GUIElement g in AllUIElements){
			if(g.transform.name.Contains("01")){

				ExtraObjective_01.Add(g);
			}

			if(g.transform.name.Contains("02")){

				ExtraObjective_02.Add(g);
			}

			if(g.transform.name == "objectives_text_01"){

				Objective01_text = g as GUIText;
			}

			if(g.transform.name == "objectives_text_02"){
				
				Objective02_text = g as GUIText;
			}

			if(g.transform.name == "btn_ObjectiveToggle"){
				
				ExtraObjectiveToggle = g as GUITexture;
			}
		}
		
			if(objectiveCount > 0){
				currentToggle = MenuToggle.Open;
				showObjectiveGroups();
			}
	}

	public void ObjectiveOperation(Vector3 clickPos){

		if(ExtraObjectiveToggle.HitTest(clickPos)){

			if(currentToggle == MenuToggle.Open){
				
				hideObjectiveGroups();
				currentToggle = MenuToggle.Close;
			}
			else if(currentToggle == MenuToggle.Close){
				
				currentToggle = MenuToggle.Open;
				showObjectiveGroups();
			}

		}
	}
	public void TimeOperation(){

		if(!hasTimeLimit)
			return;

		// Once TimeUp is set, the countdown stops stepping and the text stays frozen.
		if(hasTimeLimit && !TimeUp){
			if(!objectiveTimer.DoneTImeCounting()){
				
				objectiveTimer.TickTock();
			}
			else{
				// Steps the clock only when objectiveTimer reports done, then resets it so the
				// next step waits a full interval.
				TimeUp = updateTime();
				setTimeLimitText();
				
				objectiveTimer.resetTimer();
			}
		}

	}

	public int PlayerResources{
		
		get{
			return currentResources;
		}
		
		set{
			currentResources = value;
	
		}
	}
	
	public bool HasTimeLimit(){

		return hasTimeLimit;
	}
	
	public bool HasResourceGoal(){
		
		return hasResourceGoal;
	}

	void HideMissionObjectiveGroup(){

		ExtraObjectiveToggle.enabled = false;
		hideObjectiveGroups();
	}

	void showObjectiveGroups(){
		
		foreach(GUIElement g in ExtraObjective_01){
			
			g.enabled = true;
		}

		foreach(GUIElement g in ExtraObjective_02){
			
			g.enabled = true;
		}

		// With fewer than two goals, the second group is switched back off, so only slot one stays
		// visible.
		if(objectiveCount != 2){
			foreach(GUIElement g in ExtraObjective_02){
				
				g.enabled = false;
			}
		}
		
	}

	void hideObjectiveGroups(){

		foreach(GUIElement g in ExtraObjective_01){
			
			g.enabled = false;
		}
		
		foreach(GUIElement g in ExtraObjective_02){
			
			g.enabled = false;
		}
	}

	public void UpdateObjectives(){

		if(objectiveCount == 2){
			setObjectiveOne(setTimeLimitText());
			setObjectiveTwo(setResrouceGoalText());
		}

		// A single goal, whichever it is, always goes into slot one, the only slot shown in that
		// case.
		if(objectiveCount == 1){
			if(hasTimeLimit){
				setObjectiveOne(setTimeLimitText());
			}
			
			if(hasResourceGoal){
				setObjectiveOne(setResrouceGoalText());
			}
		}



	}

	public bool iSTimeUp(){

		return TimeUp;
	}

	void setObjectiveOne(string text){
		Objective01_text.text = text;
	}

	void setObjectiveTwo(string text){

		Objective02_text.text = text;
	}

	string setResrouceGoalText(){

		string currentRes =  currentResources.ToString();
		string resMessage = "Material";
		string actualMessage = resMessage+ "\n" +currentRes+ "/" + ResourceGoal.ToString();

		return actualMessage;

	}

	bool updateTime(){

		bool timeUp = false;

		// Example with a limit of 2: seconds go from 0 to -1, so minutes drop to 1 and seconds
		// wrap to 59, showing 1:59; the clock then counts down to 0:00, which sets timeUp.
		TimeSecond--;
		
		if(TimeSecond < 0){

			TimeLimit--;
			TimeSecond = 59;
		}
		
		if(TimeLimit == 0f && TimeSecond == 0){
			timeUp = true;
		}

		return timeUp;
	}

	string setTimeLimitText(){

		string timeMessage = "Time Left";

		string actualText =  string.Format("{00:00}:{1:00}", TimeLimit, TimeSecond);

		string actualMessage = timeMessage+ "\n" +actualText;

		return actualMessage;
	}
	


}
