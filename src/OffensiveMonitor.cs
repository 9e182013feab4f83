/*
 * Counts the mechs launched in one attack and blocks new launches until they are all gone.
 * setLaunchingCount sets the count. Each deductLaunchingCount call lowers it, and on reaching zero
 * it clears the defending side's under-attack flag and allows launching again.
 */
using UnityEngine;

public class OffensiveMonitor{
	private int launchedMechCount;
	private Side mySide;
	private OffensiveManager anOffensiveManager;
	private bool canLaunch = true;

	public void setLaunchingCount(int val){
		this.launchedMechCount =val;
		canLaunch = false;
	}

	public void deductLaunchingCount(){
		this.launchedMechCount -=1;
		// On the Player side, setOffensiveManager must be called first, because reaching zero
		// calls StopTracking on it. Launching reopens only on the exact step to zero.
		if(this.launchedMechCount ==0 && mySide == Side.Player){
			anOffensiveManager.StopTracking();
			EndOfAttackAI();
		}else if(this.launchedMechCount ==0 && mySide == Side.AI){
			EndOfAttackPlayer();
		}
		if(this.launchedMechCount == 0){
			canLaunch = true;
		}
	}

	public bool CanILaunch(){
		return canLaunch;
	}

	public int getLaunchedCount(){
		return launchedMechCount;
	}

	public void setOffensiveManager(ref OffensiveManager amanager){
		this.anOffensiveManager = amanager;
	}

	public void setSide(Side aside){
		this.mySide = aside;
	}


	void EndOfAttackAI(){
		_ai_behavior ai = GameObject.FindObjectOfType(typeof(_ai_behavior)) as _ai_behavior;
		ai.isAIUnderAttack = false;
	}

	void EndOfAttackPlayer(){

		_battleCtrl_mk2 acontrol = GameObject.FindObjectOfType(typeof(_battleCtrl_mk2)) as _battleCtrl_mk2;
		acontrol.isPlayerUnderAttack = false;
		acontrol.EndOfAIInvasion();
	}
}
