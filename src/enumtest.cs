using UnityEngine;

public class enumtest : MonoBehaviour {
	 
	private enum atestenum{
		a,
		b,
		c,
		d
	}

	private atestenum anewone;

	// Use this for initialization
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {

	
		if(Input.GetMouseButtonUp(0)){
			System.Array values= System.Enum.GetValues(typeof(atestenum));
			// Random.Range with ints excludes the upper bound, so every index up to Length-1 can
			// come out.
			anewone = (atestenum)values.GetValue(Random.Range(0, values.Length));
			
			Debug.Log(anewone);
		}


	}

}
