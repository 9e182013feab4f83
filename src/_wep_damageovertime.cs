using UnityEngine;

/// <summary>
/// Attached MonoBehaviour with no behaviour of its own yet; InitWeapon comes from _wepbehavior.
/// </summary>
public class _wep_damageovertime : _wepbehavior {//this is an attached monos!
	
	//initializer

	//behaviors
	//this is like radio active missile lol
	public _wep_damageovertime(){

	}

	void Start () {
	
	}
	
	void Update () {
	
	}
}
