/*
 * Persistent controller that survives scene loads and swaps a single loaded scene prefab whenever
 * switchscene changes. Setting switchscene only records the request. On the next frame, Update
 * sees the difference from previousScene and calls loadScn, which destroys the current prefab and
 * instantiates a new one for the title case. Profiles are stored in PlayerPrefs under keys built
 * from a prefix plus the slot index.
 */
using UnityEngine;
public class mainCtrl : MonoBehaviour {

	
	public enum scenes{
		title = 0,
		SaveSelection = 1,
		BattleScn = 2
		
		};

	private scenes currentScene;
	private scenes previousScene;
	private Transform loadedScnObj;
	private int currentProfileIndex;
	private string currentPlayerName;
	private int currentunlockedLvl;
	
	string[] playerNames ;
	int[]UnlockedLvls ;
	
	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
		currentScene = scenes.title;
	}
	
	// Use this for initialization
	void Start () {
		playerNames = new string[3];
		UnlockedLvls = new int[3];
		
		// Awake has already set currentScene to title, and previousScene is made to match it, so
		// Update doesn't load the title a second time.
		if(loadedScnObj  == null){
			loadedScnObj = Instantiate(Resources.Load("Scns/Scn_TitleScn",typeof(Transform)))as Transform;	
			previousScene = currentScene;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(currentScene != previousScene)
		{previousScene = currentScene;
			loadScn(currentScene);
		
		}
	
	}
	
	void loadScn(scenes ascene)
	{
	
		if(loadedScnObj != null){
			 	Destroy(loadedScnObj.gameObject);
		}
		
		
		// Switches on currentScene, which equals ascene when called from Update. Only the title
		// case instantiates anything; the other cases leave no scene prefab loaded.
		switch(currentScene)
		{
		
			case scenes.title:
				loadedScnObj = Instantiate(Resources.Load("Scns/Scn_TitleScn",typeof(Transform)))as Transform;
			break;
			
			case scenes.SaveSelection:
					Debug.Log("load Save Selection");
			
			break;
			
			case scenes.BattleScn:
		
			break;
		}
		
		
	}
	
	void saveProfile(){
	
		// Slot 1 writes the keys "playerName1" and "PlayerLvlUnlocked1". The index must be 0 to 2
		// to fit the three-element arrays made in Start.
		PlayerPrefs.SetString("playerName"+currentProfileIndex.ToString(),playerNames[currentProfileIndex]);
		PlayerPrefs.SetInt("PlayerLvlUnlocked"+currentProfileIndex.ToString(),UnlockedLvls[currentProfileIndex]);
		
	}
	
	void loadProfile(){
	
		
		currentPlayerName = PlayerPrefs.GetString("playerName"+currentProfileIndex.ToString());
		currentunlockedLvl = PlayerPrefs.GetInt("PlayerLvlUnlocked"+currentProfileIndex.ToString());
		
	}
	
	public scenes switchscene{
	
		get{
			return currentScene;
		}
		set{
			currentScene = value;
			
		}
	
	}
}
