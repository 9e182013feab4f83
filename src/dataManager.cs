/*
 * Persistent game-data object kept across scene loads. It stores three save slots in PlayerPrefs
 * and loads mission data from Resources. It tracks per-slot mech unlock state and the music and
 * sound-effect settings. `Start` builds the slot key names, caches each slot, then applies the
 * stored sound settings. Most slot getters read PlayerPrefs directly rather than the cached
 * arrays. Mission getters rely on `setCurrentMissionDetail` having loaded `CurrentMission`, and
 * mech lookups rely on `initMech` or `initMechKey` having filled the key and mech lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class dataManager : MonoBehaviour {
	/// <summary>
	/// Each array holds one entry per save slot, indexed 0 to 2; the key names are filled in Start.
	/// </summary>
	private string[] keyPlayeName = new string[3];
	private string[] keyUnlockedLvl = new string[3];
	private string[] keyPlayerRP = new string[3];
	private string[] keySlotName= new string[3];
	private string[] playerName = new string[3];
	private int[] unlockedLvl = new int[3];
	private int[] playerRP = new int[3];
	private int[] SaveSlotStatus = new int[3];
	/// <summary>
	/// New is 0 and Old is 1; these are written to the slot status key, and unlockMech(string) also
	/// uses Old as the value 1.
	/// </summary>
	private enum ProfileStatus{New,Old};
	
	private string DefaultPlayerName = string.Empty;
	private int DefaultStartUpRP = 200;
	/// <summary>
	/// One key per mech, made of a slot prefix plus the mech name, sorted after being built.
	/// </summary>
	private List<string> keyMechNames;
	
	//Game Data Management
	private int int_currentSlot;
	private bool MusicisOn;
	private bool FXSoundIsOn;
	private bool UseTutorial;
	private int DefaultStartingStage;
	
	//mission preparation panel data
	private MissionData CurrentMission;
	
	private List<MechInfo> MechList;
	private List<MechInfo> UnlockedMechsList;
	
	
	void Awake ()
	{
		
		// Keeps this object alive across scene loads; ReturnToTitle is where it destroys itself.
		DontDestroyOnLoad (gameObject);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;


	}
	
	
	
	void Start()
	{
		UnlockedMechsList = new List<MechInfo> ();
		keyMechNames = new List<string> ();
		
		MechList= new List<MechInfo>();
		
		// keyPlayeName and keySlotName both have length 3, so one loop fills both.
		for (int i = 0; i < keyPlayeName.Length; i++) {
			keyPlayeName [i] = "playerName_" + i;
			keySlotName[i] = "Slot_"+i;
		}
	
		for (int i = 0; i < keyUnlockedLvl.Length; i++) {
			keyUnlockedLvl [i] = "unlockedLvl_" + i;
		}
		
		for (int i = 0; i < keyPlayerRP.Length; i++) {
			keyPlayerRP [i] = "playerRP_" + i;
		}
		
		for (int i = 0; i < playerName.Length; i++)
		{
			// Runs after the keys exist, since loadSaveSlot reads them.
			loadSaveSlot (i);
		}
		
		chekSoundSettings ();
		
	}
	
	
	public bool NeedTutorial
	{
		get
		{
			return UseTutorial;
		}
		set
		{
			UseTutorial = value;
		}
	}
	
	
	public List<MechInfo> getMechList()
	{
		return MechList;
	}
	public List<MechInfo>getUnlockedMechList()
	{
		return UnlockedMechsList;
	}

	public int CurrentSlot
	{
		get{
			return int_currentSlot;
		}
		set
		{
			int_currentSlot = value;
		}
	}
	
	#region SaveSlot management
	/// <summary>
	/// Only the level and RP keys change; the name and slot status are left as they are.
	/// </summary>
	public void writeSaveSlot(int index, int lvl, int aRPval)
	{
		PlayerPrefs.SetInt (keyUnlockedLvl [index], lvl);
		PlayerPrefs.SetInt (keyPlayerRP [index], aRPval);
	}
	
	public void deductRP(int RPToBeDeducted)
	{
		// Starts from the stored RP, not the cached array, e.g. a stored 200 minus 50 writes 150.
		int RPleft = getPlayerRP (CurrentSlot) - RPToBeDeducted;
		PlayerPrefs.SetInt (keyPlayerRP [CurrentSlot], RPleft);
	}
	
	public void addRP(int RPToBeAdded)
	{
		int totalRP = getPlayerRP (CurrentSlot) + RPToBeAdded;
		PlayerPrefs.SetInt (keyPlayerRP [CurrentSlot],totalRP);
	}
	
	/// <summary>
	/// Writes the name, the default RP of 200 and DefaultStartingStage, which is 0 because nothing
	/// in this class assigns it. It marks the slot Old and then rebuilds the mech unlock keys for
	/// that slot.
	/// </summary>
	public void createNewProfile(int index , string playerName)
	{
		PlayerPrefs.SetString (keyPlayeName [index],playerName);
		PlayerPrefs.SetInt (keyPlayerRP [index],DefaultStartUpRP);
		PlayerPrefs.SetInt (keyUnlockedLvl[index],DefaultStartingStage);
		PlayerPrefs.SetInt (keySlotName [index],(int)ProfileStatus.Old);
		initMech (index); //initialize the key for each mech's unlocked status
	}
	
	public void loadSaveSlot(int index)
	{
		// Missing keys fall back to the defaults: an empty name, stage 0 and 200 RP.
		playerName[index] = PlayerPrefs.GetString (keyPlayeName [index],DefaultPlayerName);
		unlockedLvl[index] = PlayerPrefs.GetInt (keyUnlockedLvl [index],DefaultStartingStage);
		playerRP [index] = PlayerPrefs.GetInt (keyPlayerRP [index],DefaultStartUpRP);
	}
	
	/// <summary>
	/// Resets the slot's values and marks it New; the slot's mech unlock keys are not touched.
	/// </summary>
	public void clearSaveSlot(int index)
	{
		PlayerPrefs.SetString (keyPlayeName[index], DefaultPlayerName);
		PlayerPrefs.SetInt (keyUnlockedLvl [index], DefaultStartingStage);
		PlayerPrefs.SetInt (keyPlayerRP [index], DefaultStartUpRP);
		PlayerPrefs.SetInt (keySlotName [index], (int)ProfileStatus.New);
	}

	public void unlockMech(int mechindex)
	{
		// Indexes keyMechNames and MechList by the same number; both are sorted by name after
		// init, so one index names one mech.
		PlayerPrefs.SetInt (keyMechNames [mechindex], 1);
		UnlockedMechsList.Add(MechList[mechindex]);

	}
	public void unlockMech(string mechname)
	{
		
		foreach (string akey in keyMechNames) {
			// Substring match: every key containing mechname is unlocked, so a name contained in
			// another name unlocks both.
			if(akey.Contains(mechname)==true)
			{
				int aindex = keyMechNames.IndexOf(akey);
				PlayerPrefs.SetInt (keyMechNames [aindex], (int)ProfileStatus.Old);
				UnlockedMechsList.Add(MechList[aindex]);
			}
		
		}
		
	}
	
	public string getPlayerName(int index)
	{
		// Reads PlayerPrefs directly, so a key never written returns the PlayerPrefs default, an
		// empty string.
		return PlayerPrefs.GetString (keyPlayeName [index]);
	}
	
	public int getPlayerRP(int index)
	{
	
		return PlayerPrefs.GetInt (keyPlayerRP [index]);
	}
	
	public int getPlayerUnlockedLvl (int index)
	{
		return PlayerPrefs.GetInt (keyUnlockedLvl[index]);
	}
	
	public void UnlockPlayerLvl()
	{
		// Increments the current slot's stored level, e.g. 3 becomes 4.
		int alvlMissionID = getPlayerUnlockedLvl(CurrentSlot);
		alvlMissionID += 1;
		PlayerPrefs.SetInt (keyUnlockedLvl [CurrentSlot], alvlMissionID); 
	}
	
	public bool isProfileNew(int index)
	{
		bool isNew = false;
		
		// A slot whose status key was never written reads as 0, which equals New.
		if(PlayerPrefs.GetInt(keySlotName[index])==(int)ProfileStatus.New)
		{
			isNew = true;	
		}
		
		return isNew;
		
	}
	
	
	#endregion
	
	
	public void setCurrentMissionDetail(int amissionid)
	{
		// Mission id 30 loads the end scene and leaves CurrentMission unchanged; any other id
		// loads e.g. "Units/Mission/Mission_5" for 5.
		if (amissionid != 30) {
			string resourcePath = "Units/Mission/Mission_" + amissionid;
			CurrentMission = Resources.Load (resourcePath, typeof(MissionData)) as MissionData;
		} else {
			LoadFinalScene();
		}
	}
	#region missionData
	public GameObject getMissionMap()
	{
		// All mission getters dereference CurrentMission, so setCurrentMissionDetail must have
		// loaded a mission first.
		return CurrentMission.getMissionMap ();
	}
	
	public int getPlayerCommandCenterCount()
	{
		return CurrentMission.CommandCenterCount;
	}
	
	public List<BuildingInfo> getAIBuildings()
	{
		return CurrentMission.getAIBuildings();
	}
	
	public List<Vector3> getAIBuildingPos()
	{
		return CurrentMission.getAIBuildingPos();
	}
	
	public List<Vector3> getAIBuildablePos()
	{
		return CurrentMission.getAIBuildablePos();
	}
	
	public List<Vector3> getAIDeployablePos()
	{
		return CurrentMission.getAIDeployablePos();	
	}

	
	public List<BuildingInfo> getFriednlyBuildings()
	{
		return CurrentMission.getFriendlyBuildings ();
	}
	
	public List<Vector3> getFriendlyBuildingPos()
	{
		return CurrentMission.getFriendlyBuildingPos();
	}
	
	public List<Vector3> getFriendlyBuildablePos()
	{
		return CurrentMission.getFriendlyBuilablePos();
	}
	
	public List<Vector3> getFriendlyDeployable()
	{
		return CurrentMission.getFriendlyDeployablePos();
	}
	
	public int getFriendlyStartingCash()
	{
		// Returns the same field as getPlayerStartingResources; the later getter pairs duplicate
		// these values in the same way.
		return CurrentMission.PlayerStartingResources;
	}

	public int getFriendlyStartingEnergy()
	{
		return CurrentMission.PlayerStartingEnergy;
	}

	public int getAIStartingCash()
	{
		return CurrentMission.EnemyStartingResources;
	}
	
	public int getAIStartingEnergy()
	{
		return CurrentMission.EnemyStartingEnergy;
	}



	public int getMissionID()
	{
		return CurrentMission.MissionID;
	}
	
	public MissionDifficulty getMissionDifficulity()
	{
		return CurrentMission.LevelDifficulity;
	}
	
	public string getMissionDescription()
	{
		return CurrentMission.MissionDescription;
	}
	
	public string getMissionName()
	{
		return CurrentMission.MissionName;
	}
	
	public int getMIssionReward()
	{
		return CurrentMission.MissionReward;
	}
	
	public int getPlayerStartingResources()
	{
		return CurrentMission.PlayerStartingResources;
	}
	
	public int getPlayerStartingEnergy()
	{
		return CurrentMission.PlayerStartingEnergy;
	}
	
	public int getEnemyStartingResources()
	{
		return CurrentMission.EnemyStartingResources;
	}
	
	public int getEnemyStartingEnergy()
	{
		return CurrentMission.EnemyStartingEnergy;
	}
	
	public float getMissionTimeLimit()
	{
		return CurrentMission.MissionTimeLimit;
	}
	
	public int getMissionResourcesGoal()
	{
		return CurrentMission.MissionResourcesGoal;
	}
	
	#endregion
	
	//=====================
	//Mech Upgrade functions
	//=====================
	public int getMechLockInformation(int mechindex)
	{
		// Returns 1 for unlocked and 0 for locked as written by initMech and unlockMech; a missing
		// key also gives 0.
		return PlayerPrefs.GetInt(keyMechNames[mechindex]);
	}

	public int getMechLockInformation(string mechname)
	{
		int lockState = 0;
		// The loop does not stop at a match, so when several keys contain the name, the last one's
		// state is returned.
		for (int i=0; i<keyMechNames.Count; i++) {

			if(keyMechNames[i].Contains(mechname)==true)
			{
				lockState = PlayerPrefs.GetInt(keyMechNames[i]);
			}

		}


			
			return lockState;
		}

	public int getPlayerUnlockedmision()
	{
		return getPlayerUnlockedLvl (CurrentSlot);
	}
	
	
	
	
	public void ReturnToTitle()
	{
		// Loads the title scene and destroys this object, which DontDestroyOnLoad would otherwise
		// carry along.
		Application.LoadLevel ("defaultScn");
		Destroy (gameObject);
	}
	
	
	public void ExitGame()
	{
		Application.Quit ();
	}
	
	public void initMechKey(int slotindex)
	{
		// Returns early once keys exist, so repeated calls do not duplicate mechs or keys.
		if (keyMechNames.Count > 0) {
			return;
				}
		
		Object[] sourcearray = Resources.LoadAll ("Units/Mech");
		string aKeyChanger = string.Empty;
		for (int i=0; i<sourcearray.Length; i++) {
			
			// The prefix depends only on slotindex: "S01_", "S02_" or "S03_" for slots 0 to 2, and
			// empty for any other value.
			switch(slotindex)
			{
			case 0:
				aKeyChanger = "S01_";
				break;
			case 1:
				aKeyChanger = "S02_";
				break;
			case 2:
				aKeyChanger = "S03_";
				break;
			}
			
			MechList.Add(sourcearray[i]as MechInfo);
			
			// Each key is built right after its mech is added, so key i and mech i match in load
			// order.
			keyMechNames.Add(aKeyChanger + MechList[i].MechName);

		}
		
		for(int k=0;k<MechList.Count;k++)
		{
		
			// Unlock states are read by index before sorting, while keys and mechs are still in
			// the same order.
			if(getMechLockInformation(k)==1)
			{
				UnlockedMechsList.Add(MechList[k]);
			}
		}

		MechList.Sort( 
		    delegate(MechInfo m1 ,MechInfo m2)
	            {
		                return m1.MechName.CompareTo(m2.MechName);
		                
		                }
 		        ); 
		
		UnlockedMechsList.Sort( 
		                 delegate(MechInfo m1 ,MechInfo m2)
		               {
		                return m1.MechName.CompareTo(m2.MechName);

		               }
		          ); 

		// Sorting keys and mechs separately by name keeps their indexes aligned for later
		// index-based lookups.
		keyMechNames.Sort ();
		}
	
	
	private void LoadFinalScene()
	{
		Application.LoadLevel ("endScene");
	}

	private void initMech(int slotindex)
	{
		// Unlike initMechKey, this always rebuilds all three lists from scratch.
		keyMechNames = new List<string> ();
		
		MechList= new List<MechInfo>();
		UnlockedMechsList = new List<MechInfo> ();
		
		Object[] sourceArray = Resources.LoadAll ("Units/Mech");
		
		for (int i=0; i<sourceArray.Length; i++) {

						MechList.Add (sourceArray [i] as MechInfo);

				}
		
		string aKeyChanger = string.Empty;
		
		
		
			switch(slotindex)
			{
			case 0:
				aKeyChanger = "S01_";
				break;
			case 1:
				aKeyChanger = "S02_";
				break;
			case 2:
				aKeyChanger = "S03_";
				break;
			}
		
		
		for (int j=0; j<MechList.Count; j++) {
			keyMechNames.Add (aKeyChanger + MechList[j].MechName);
			// Mechs with an unlock cost of 0 start unlocked (1) and all others locked (0),
			// overwriting any stored value for this slot.
			if (MechList[j].MechUnlockCost == 0) {
				PlayerPrefs.SetInt (keyMechNames [j], 1);
			} else {
				PlayerPrefs.SetInt (keyMechNames [j], 0);
		
		
				}
		
			}
	
				
		for(int k=0;k<MechList.Count;k++)
		{
			if(getMechLockInformation(k)==1)
			{
				UnlockedMechsList.Add(MechList[k]);
			}
		}
		MechList.Sort (
			delegate(MechInfo m1, MechInfo m2) {
				return m1.MechName.CompareTo (m2.MechName);
			}
		); 

		UnlockedMechsList.Sort ( 
			delegate (MechInfo x, MechInfo y) {
				return x.MechName.CompareTo (y.MechName);

			} 
		);
		// Sorted like MechList so that key j and mech j refer to the same mech.
		keyMechNames.Sort (
			delegate(string s1 , string s2) {

			return s1.CompareTo (s2);

		}
		); 
	}
	
	//=================
	//SOUND MANAGEMENT
	//=================
	private void chekSoundSettings()
	{
		// On first run, music defaults to on and the setting is saved, but playback is not started
		// in this branch.
		if(PlayerPrefs.HasKey("Music")==false)
		{	
			PlayerPrefs.SetInt("Music",1);
			MusicisOn = true;
		}
		else
		{
			int musicSetting = PlayerPrefs.GetInt("Music");
			
			
			// Any nonzero stored value counts as on, and the music source is started or stopped to
			// match.
			if(musicSetting!=0)
			{
				MusicisOn = true;
				getMusicSource().playAudio();
				
			}
			else
			{
				MusicisOn = false;
				getMusicSource().stopAudio();
			}
				
			
			
		}		
		
		
		
		
		// The FX setting uses the same first-run default of on; unlike music, only the flag is
		// set.
		if(PlayerPrefs.HasKey("SoundFX")==false)
		{
			PlayerPrefs.SetInt("SoundFX",1);
			FXSoundIsOn = true;
		}
		else
		{
			int fxSetting = PlayerPrefs.GetInt("SoundFX");
			
			if(fxSetting!=0)
			{
				
			FXSoundIsOn = true;
				
			}
			else
			{
				FXSoundIsOn = false;
			}
			
		}
		
		
	}
	
	private soundPlayer getMusicSource()
	{
		soundPlayer aSoundPlayer = new soundPlayer ();
		
		// Looks up the object tagged "MusicSource" on each call and wraps its AudioSource in a new
		// soundPlayer.
		GameObject MusicStorage = GameObject.FindGameObjectWithTag("MusicSource");
		
		aSoundPlayer.assignSource( MusicStorage.GetComponent<AudioSource>());
		
		return aSoundPlayer;
		
	}
	public void TurnOnMusic()
	{
		PlayerPrefs.SetInt("Music",1);
		MusicisOn = true;
		soundPlayer aSoundPlayer = getMusicSource();
		if(Application.loadedLevelName=="defaultBattle")
		{	int ibattleMusicPick = Random.Range(1,3);
			string resourcePath = "Music/battle_0" + ibattleMusicPick.ToString();
			AudioClip aClip = Resources.Load(resourcePath)as AudioClip;
			aSoundPlayer.assignAudioClip(aClip);
		
		}
		aSoundPlayer.playAudio();
		
	}
	
	public void TurnOffMusic()
	{
		PlayerPrefs.SetInt("Music",0);
		MusicisOn = false;
		getMusicSource().stopAudio();
		
	}
	
	/// <summary>
	/// Only the saved value and the flag change; building and yard scripts read the flag through
	/// checkFXSoundSetting when they play sounds.
	/// </summary>
	public void TurnOnSoundFX()
	{
		PlayerPrefs.SetInt("SoundFX", 1);
		FXSoundIsOn = true;
	}
	
	public void TurnOffSoundFX()
	{
		PlayerPrefs.SetInt("SoundFX" , 0);
		FXSoundIsOn = false;
	}

	public bool checkMusicSetting()
	{
		return MusicisOn;
	}

	public bool checkFXSoundSetting()
	{
		return FXSoundIsOn;
	}
}
