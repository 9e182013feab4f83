/*
 * Building that raises its side's energy capacity while it stands. `init` adds
 * `BuildingEnergyCapIncrement` to the player via the battle controller, or to the AI via
 * `_ai_behavior`. `ApplyDamage` lowers health. The first time health reaches zero or below it
 * reports AI losses and subtracts the same capacity. It then destroys the building, playing sound
 * only for the side the camera is on.
 */
using UnityEngine;

public class _bld_E_Cap : _bldBehavior {
	
	private _battleCtrl_mk2 battleControl;
	private int EnergyCap;
	
	private int BuildingHealth;
	private string enemyWeaponTag;
	
	private Side mySide;
	private dataManager adatamanager;
	/// <summary>
	/// Guards against removing the capacity twice when damage keeps arriving after health hits
	/// zero.
	/// </summary>
	bool destroyed;

	public override void init (BuildingInfo abldinfo, Side aside , dataManager amanager) 
	{
		
		battleControl = GameObject.FindGameObjectWithTag("ScnControl").GetComponent<_battleCtrl_mk2>();
		adatamanager = amanager;
		BuildingHealth = abldinfo.BuildingHealth;
			
		EnergyCap = abldinfo.BuildingEnergyCapIncrement;
		mySide = aside;
		switch (mySide) {
		case Side.Player:
			battleControl.AddFriendlyEnergyCap(EnergyCap);
			enemyWeaponTag = "AIWeapon";
			break;
		case Side.AI:
			battleControl.GetComponent<_ai_behavior>().IncreaseAIEnergyCapacity(EnergyCap);
			enemyWeaponTag = "FriendlyWeapon";
			break;
		}
			
		
	}
	
	/// <summary>
	/// Uses the EnergyCap stored in init, so the exact amount added is taken back.
	/// </summary>
	private void DeductCap()
	{
		switch(mySide)
		{
		case Side.Player:
			battleControl.SubtractFriendlyEnergyCap(EnergyCap);
			break;
		case Side.AI:
			battleControl.GetComponent<_ai_behavior>().DecreaseAIEnergyCapacity(EnergyCap);
			break;
		}
	}
	
	public override void ApplyDamage (int damage) 
	{
		BuildingHealth -= damage;
		if(BuildingHealth <= 0 && !destroyed)
		{
			destroyed = true;
			if(mySide==Side.AI)
			{
				
				battleControl.AIbuildingDestroyed();
			}
		
			DeductCap();
			
			bool playBldSound = true;
			
			// A building whose side differs from the camera side is destroyed silently; the sound
			// also needs the FX setting passed to killBuilding.
			if(mySide == Side.AI && battleControl.getCamSide() != Side.AI)
			{
				playBldSound = false;
				
			}
			if(mySide == Side.Player && battleControl.getCamSide() != Side.Player)
			{
				playBldSound = false;
			}
			killBuilding(playBldSound,adatamanager.checkFXSoundSetting());
		}
	}
}
