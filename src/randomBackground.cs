using UnityEngine;

public class randomBackground  {

	public randomBackground(){

	}

	public void instanceRandomBackground(){

		// The integer maximum is exclusive, giving 1 to 10. For example, 3 loads
		// "battle_decor_03" and 10 loads "battle_decor_10".
		int index = Random.Range(1,11);

		string path = "ArtAsset/battleDecor/battle_decor_"+index.ToString("00");

		GameObject toBeinstance = Resources.Load(path) as GameObject;

		GameObject instanced = Object.Instantiate(toBeinstance) as GameObject;

		instanced.transform.position = new Vector3(0,0,0);
	}

}
