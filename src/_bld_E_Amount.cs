/*
 * Building that raises its side's energy income for as long as it stands. `init` adds
 * `BuildingEnergyIncrement` to the player through the battle controller, or to the AI through the
 * `_ai_behavior` on the same object. `ApplyDamage` subtracts health. On the first drop to zero or
 * below it removes that same amount and reports AI losses to the controller. It then destroys the
 * building, with sound only when the building's side matches the camera side.
 */
using UnityEngine;

public class _bld_E_Amount : _bldBehavior {
	
	private int EnergyAmount;
	private int BuildingHealth;
	private _battleCtrl_mk2 BattleControl;
	
	private string EnemyWeaponTag;
	private Side mySide;
	private dataManager adatamanager;
	/// <summary>
	/// Set on first destruction so the energy is removed and the controller notified only once,
	/// even if more damage arrives.
	/// </summary>
	bool destroyed;
		
	public override void init (BuildingInfo abldinfo, Side aside , dataManager amanager) 
	{
		BattleControl = GameObject.FindGameObjectWithTag("ScnControl").GetComponent<_battleCtrl_mk2>();
		adatamanager = amanager;
		// The same EnergyAmount is later subtracted in DeductAmount, so building and losing it
		// nets to zero.
		EnergyAmount = abldinfo.BuildingEnergyIncrement;
		
		BuildingHealth = abldinfo.BuildingHealth; 
		mySide = aside;
		if (aside == Side.Player) {
			
			EnemyWeaponTag = "AIWeapon";
			
			BattleControl.AddFriendlyEnergyAmount(EnergyAmount);
		
               } else {
		
		               EnemyWeaponTag = "FriendlyWeapon";
			       BattleControl.GetComponent<_ai_behavior>().IncreaseAIEnergyAddAmount(EnergyAmount);
			      }
	}
	
	private void DeductAmount()
	{
		switch(mySide)
		{
		case Side.Player:
			BattleControl.SubtractFriendlyEnergyAmount(EnergyAmount);
			break;
		case Side.AI:
			BattleControl.GetComponent<_ai_behavior>().DecreaseAIEnergyAddAmount(EnergyAmount);
			break;
		}
	}
	public override void ApplyDamage (int damage) 
	{
		BuildingHealth -= damage;
		if(BuildingHealth <= 0 && !destroyed)
		{
			destroyed = true;
			DeductAmount();
			if(mySide == Side.AI)
			{ BattleControl.AIbuildingDestroyed();
			}
			// when it's a sim battle, make sure that the player building's parameters are followed first.
			bool playBldSound = true;
			if(mySide == Side.AI && BattleControl.getCamSide() != Side.AI)
			{
				playBldSound = false;
				
			}
			// With the check above, the sound plays only when the building's side equals the
			// camera side.
			if(mySide == Side.Player && BattleControl.getCamSide() != Side.Player)
			{
				playBldSound = false;
			}
			// The FX sound setting is passed separately, so a matching side alone does not make
			// the explosion audible.
			killBuilding(playBldSound,adatamanager.checkFXSoundSetting());
		}
	}
}
