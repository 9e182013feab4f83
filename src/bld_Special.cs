/*
 * Tracks health for a building that the battle control counts as a command center. When health
 * reaches zero, it reports the loss for its side and destroys itself once.
 */
using UnityEngine;

public class bld_Special : _bldBehavior {
	int BuildingHealth;
	_battleCtrl_mk2 acontrol;
	Side mySide;
	dataManager adatamanager;
	bool destroyed;
	
	public override void init (BuildingInfo abldinfo, Side aside, dataManager amanager){
		
			BuildingHealth = abldinfo.BuildingHealth;
	
		acontrol = GameObject.FindGameObjectWithTag("ScnControl").GetComponent<_battleCtrl_mk2>();
	
	
			mySide  = aside;
	

		adatamanager = amanager;
		
		destroyed = false;
	}
	
	
	#region ApplyDamage
	public override void ApplyDamage (int damage){
		
	
		if(destroyed){
			
			return;
		}
		
		BuildingHealth -= damage;
		
		if(BuildingHealth <= 0){
			if(mySide == Side.AI){
				acontrol.AIbuildingDestroyed();
			}
		// A player building reports FriendCommandCenterDestroyed here and then
		// DeductFriendCommandCenterCount in NotifyBattleControl; an AI building reports
		// AIbuildingDestroyed and DeductAICommandCenterCount.
		if(mySide == Side.Player){
				acontrol.FriendCommandCenterDestroyed();
			}
			
			// destroyed is set before the notifications and effects run, so any later damage
			// returns at the top of the method.
			destroyed = true;
			
			NotifyBattleControl();
			
			bool isPlayerView = true;
			
			if(mySide == Side.AI && acontrol.getCamSide() != Side.AI){
				isPlayerView = false;	
			}
			if(mySide == Side.Player && acontrol.getCamSide() != Side.Player){
				isPlayerView = false;	
			}
			
			killBuilding(isPlayerView, adatamanager.checkFXSoundSetting());
			
		}
		
	}
	#endregion
	
	
	
	void NotifyBattleControl(){
		switch(mySide){
		case Side.Player:
			acontrol.DeductFriendCommandCenterCount();
			break;
		case Side.AI:
			acontrol.DeductAICommandCenterCount();
			break;
		}
		
		
	}
}
