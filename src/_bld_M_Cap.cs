/*
 * Building that raises its side's material capacity while it stands. `init` adds
 * `BuildingResourceCapIncrement` to the player through the battle controller, or to the AI through
 * `_ai_behavior`. `ApplyDamage` lowers health. The first time it reaches zero or below it reports
 * AI losses and subtracts the same capacity. It then destroys the building, playing the explosion
 * sound only for the camera's side.
 */
using UnityEngine;

public class _bld_M_Cap : _bldBehavior {
	
	private int BuildingHealth;
	private int MaterialCap;
	private _battleCtrl_mk2 BattleControl;
	
	private string enemyWeaponTag;
	
	private Side mySide;
	private dataManager adatamanager;
	
	/// <summary>
	/// Prevents the capacity from being subtracted more than once if damage continues after
	/// destruction.
	/// </summary>
	bool destroyed;
		

	
	public override void init (BuildingInfo abldinfo, Side aside , dataManager amanager) 
	{
		BattleControl = GameObject.FindGameObjectWithTag("ScnControl").GetComponent<_battleCtrl_mk2>();
		adatamanager = amanager;
		BuildingHealth = abldinfo.BuildingHealth;
		MaterialCap = abldinfo.BuildingResourceCapIncrement;
		mySide = aside;
		switch (mySide) {
		case Side.Player:
			enemyWeaponTag = "AIWeapon";
			BattleControl.AddFriendlyMaterialCap(MaterialCap);
			break;
		case Side.AI:
			enemyWeaponTag = "FriendlyWeapon";
			BattleControl.GetComponent<_ai_behavior>().IncreaseAIMaterialCapacity(MaterialCap);
			break;
		}
		
	}
	
	public override void ApplyDamage (int damage) 
	{
		BuildingHealth -= damage;
		
		
		// Health can go well below zero from one hit, e.g. 20 health and 50 damage leave -30; the
		// flag still lets this block run once.
		if(BuildingHealth <= 0 && !destroyed)
		{
			destroyed = true;
			if(mySide==Side.AI)
			{
				BattleControl.AIbuildingDestroyed();
			}
			
			
			DeductMaterialCap();
			bool playBldSound = true;
			
			if(mySide == Side.AI && BattleControl.getCamSide() != Side.AI)
			{
				playBldSound = false;
				
			}
			if(mySide == Side.Player && BattleControl.getCamSide() != Side.Player)
			{
				playBldSound = false;
			}
			killBuilding(playBldSound,adatamanager.checkFXSoundSetting());
		}
	}
	
	
	/// <summary>
	/// Subtracts the MaterialCap stored in init, undoing the increase for the owning side.
	/// </summary>
	private void DeductMaterialCap()
	{
		switch(mySide)
		{
		case Side.Player:
			BattleControl.SubtractFriendlyMaterialCap(MaterialCap);
			break;
		case Side.AI:
			BattleControl.GetComponent<_ai_behavior>().DecreaseAIMaterialCapacity(MaterialCap);
			break;
		}
	}
}
