/*
 * Turns a construction site into a finished building after a build delay. `initBehavior` must run
 * first: it finds the battle controller, may play the construction sound, starts the timer and
 * sets `startConstruction`. Until then `LateUpdate` returns at once. Once the timer reports done,
 * `LateUpdate` spawns the side's building model through `spawnBuilding` and destroys the site
 * object. `spawnBuilding` passes the new instance to `assignbuildingBehavior` with the data
 * manager.
 */
using UnityEngine;

public class ConYardBehavior : MonoBehaviour {
	
	private timer constructionTimer;
	private bool startConstruction;
	
	private BuildingInfo bldinfo;
	private Side aside;
	private string EnemyWeaponTag;
	
	/// <summary>
	/// Found once in initBehavior and reused by LateUpdate (pause status) and spawnBuilding (data
	/// manager).
	/// </summary>
	private _battleCtrl_mk2 abattleControl;
	
	private int BldHealth;
	public void initBehavior (BuildingInfo abldinginfo  , Side side , bool useBuildTime = true  , bool playConSound = true)
	{
		float BuildingTime = 0;
		abattleControl = FindObjectOfType(typeof(_battleCtrl_mk2)) as _battleCtrl_mk2;
		soundPlayer aSoundPlayer = new soundPlayer();
		// GetComponentsInChildren also returns this object's own transform; if several children
		// are named "constructionSound", the last one found becomes the audio source.
		Transform[] aChildren =  gameObject.GetComponentsInChildren<Transform>();
		foreach(Transform aChild in aChildren)
		{
			if(aChild.name == "constructionSound")
			{
				aSoundPlayer.assignSource(aChild.GetComponent<AudioSource>());
			}
		}
	
		bool soundAnswer = abattleControl.getDataManager().checkFXSoundSetting();
	
		// if this is a holosim, don't play the constructing sound, but make sure the first player building does..
		if(side == Side.AI && abattleControl.getCamSide()!=Side.AI)
		{
				soundAnswer = false;
			
		}
		// The sound plays only when the FX setting survives the side check above and the caller
		// also passed playConSound as true.
		if( soundAnswer == true)
		{
			if(playConSound == true)
			{
			aSoundPlayer.playAudio();
			}
		
		
		}
	
		aside = side;
		bldinfo = abldinginfo;
		constructionTimer = new timer();
		BldHealth = 50;
		// With useBuildTime false the timer starts at 0, so the building appears as soon as the
		// timer reports done in LateUpdate.
		if (useBuildTime == false) {
			BuildingTime =0f;
				}
		else{
			BuildingTime = abldinginfo.BuildingbuildTime;
			}
		constructionTimer.initTime (BuildingTime);
		startConstruction = true;
		aside = side;
		// The enemy weapon tag is the opposite side's tag: Player gets "AIWeapon" and AI gets
		// "FriendlyWeapon"; any other side leaves it null.
		switch (aside) {
		case Side.Player:
			EnemyWeaponTag = "AIWeapon";
			break;
		case Side.AI:
			EnemyWeaponTag = "FriendlyWeapon";
			break;
					
		}
	}
	
	void LateUpdate()
	{
		// While the game is paused the timer is not ticked, so paused time does not count toward
		// the build.
		if (startConstruction == false || abattleControl.getGameStatus() == GameStatus.Pause) {
			return;
				}
		if (constructionTimer.DoneTImeCounting() == false) 
		{
			constructionTimer.TickTock ();
					} 
		else 
		{
			// The real building is spawned before this site is destroyed, so its position is still
			// readable from transform.
			spawnBuilding(aside);
			Destroy(gameObject);
			
			
		}
		
	}
	
	private void spawnBuilding(Side side)
	{
		string atag = string.Empty;
		Vector3 eulerFixer = new Vector3(0,0,0);
		Transform bldmodel = null;
		
		// Switches on the aside field, not the side parameter; LateUpdate passes the same value,
		// so both agree.
		switch(aside)
		{
		case Side.Player:
			// Player models are rotated 270 on x and 180 on y, AI models 270 on x and 0 on y, so
			// the two sides face opposite ways.
			eulerFixer = new Vector3(270,180,0);
			bldmodel = bldinfo.BuildingModel_Blue;
			atag = "FriendlyBuilding";
			
			break;
		case Side.AI:
			eulerFixer = new Vector3(270,0,0);
			bldmodel = bldinfo.BuildingModel_Red;
			atag = "AIBuilding";
			
			break;
			
		}
		
		Transform aBldInstanced = Instantiate(bldmodel) as Transform;
		aBldInstanced.position = transform.position;
		aBldInstanced.tag = atag;
		aBldInstanced.eulerAngles = eulerFixer;
		
		assignbuildingBehavior bldbehaivor = new assignbuildingBehavior();
		// The new instance, its info, type and side go to assignbuildingBehavior, along with the
		// controller's data manager.
		bldbehaivor.assignBehaivor(bldinfo,bldinfo.BuildingType,aBldInstanced.gameObject,aside,abattleControl.getDataManager());
		
		


	}
	
	
	public void killBuilding()
	{
		// Spawns the large explosion effect at this position, gives it an autokill initialised
		// with 1.5f, then removes the site.
		GameObject bldExp = Instantiate (Resources.Load("ArtAsset/FX/exp_large"),transform.position,Quaternion.identity)as GameObject;
		bldExp.AddComponent<autokill>();
		bldExp.GetComponent<autokill>().init(1.5f);
		Destroy(gameObject);
		
	}
}
