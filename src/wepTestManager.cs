/*
 * On each left mouse release, spawns the weapon's effect model at a spawn point inside the origin
 * model and hands it to the behaviour assigner aimed at the target. Start must locate the spawn
 * point before clicks are handled.
 */
using UnityEngine;

public class wepTestManager : MonoBehaviour
{
	public Transform originModel;
	public Transform targetModel;
    public WeaponInfo aWeapon;


    private Transform launchingPorint;


	// Use this for initialization
	void Start ()
    {
        Transform[] allChildrenAndSelfTransform = originModel.GetComponentsInChildren<Transform>();
        // Each matching name overwrites the last, so the final match wins; with no match it stays
        // null.
        foreach ( Transform aTransform in allChildrenAndSelfTransform )
        {
            if ( aTransform.name.Contains ( "spawnpoint" ) )
            {
                launchingPorint = aTransform;
            }
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
	    if ( Input.GetMouseButtonUp ( 0 ) )
        {
            GameObject aWepModel = Instantiate ( aWeapon.WeaponFXModel ) as GameObject;
            aWepModel.transform.position = launchingPorint.position;
            addBehaviourScript ( aWepModel );
        }
	}

    private void addBehaviourScript ( GameObject model )
    {
        _assignWeaponBehavior AssignWepScript = new _assignWeaponBehavior ();
        // Passes Side.Player, the origin's root transform and the target's position at click time.
        AssignWepScript.AssignWeaponBehavior ( model, aWeapon, targetModel, Side.Player, launchingPorint.root, targetModel.position );
    }
}
