/*
 * Building that raises its side's material income while it stands. `init` adds
 * `BuildingResourcesIncrement` to the player through the battle controller, or to the AI through
 * `_ai_behavior`. `ApplyDamage` lowers health. On the first drop to zero or below it reports AI
 * losses and removes that same amount via `DeductMaterialAmount`. It then destroys the building,
 * with sound only for the camera's side.
 */
using UnityEngine;

public class _bld_M_Amount : _bldBehavior {
	
	private int MaterialAmount;
	private int BuildingHealth;
	private _battleCtrl_mk2 BattleControl;
	
	
	private Side mySide;
	private dataManager adataManager;
	/// <summary>
	/// Ensures the material income is removed and the loss reported only once per building.
	/// </summary>
	bool destroyed;

	
	public override void init (BuildingInfo abldinfo, Side aside , dataManager amanager) 
	{
		BattleControl = GameObject.FindGameObjectWithTag("ScnControl").GetComponent<_battleCtrl_mk2>();
		
		// Kept so DeductMaterialAmount can later subtract exactly what was added here.
		MaterialAmount = abldinfo.BuildingResourcesIncrement;
		BuildingHealth = abldinfo.BuildingHealth;
		
		adataManager = amanager;
		
		
		mySide = aside;
		switch (mySide) {
		case Side.AI:
			BattleControl.GetComponent<_ai_behavior>().IncreaseAIMaterialAddAmount(MaterialAmount);
			break;
		case Side.Player:
			BattleControl.AddFriendlyMaterialAmount(MaterialAmount);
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
				BattleControl.AIbuildingDestroyed();
			}
						
			DeductMaterialAmount();
			bool playBldSound = true;
			// The sound plays only when the building's side equals the camera side and the FX
			// setting is on.
			if(mySide == Side.AI && BattleControl.getCamSide() != Side.AI)
			{
				playBldSound = false;
				
			}
			if(mySide == Side.Player && BattleControl.getCamSide() != Side.Player)
			{
				playBldSound = false;
			}
			killBuilding(playBldSound,adataManager.checkFXSoundSetting());
		}
	}
	
	private void DeductMaterialAmount()
	{
		switch(mySide)
		{
		case Side.AI:
			BattleControl.GetComponent<_ai_behavior>().DecreaseAIMaterialAddAmount(MaterialAmount);
			break;
		case Side.Player:
			BattleControl.SubtractFriendlyMaterialAmount(MaterialAmount);
			break;
		}
	}
}
