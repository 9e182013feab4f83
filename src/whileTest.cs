using UnityEngine;
using System.Collections.Generic;

public class whileTest : MonoBehaviour
{
    // Test if the while loop is going to work with the random int pick.
	
	// Update is called once per frame
	void Update ()
    {
        if ( Input.GetMouseButtonUp ( 0 ) )
        {
            atest ();
        }
	}

    private void atest ()
    {
        int currentI = 0;
        int totalIcan = 25;

        List<int> indexList = new List<int> ();

        // Ends after 25 distinct draws.
        while ( currentI != totalIcan )
        {
            // The int overload excludes the upper bound, so this yields 0 to 25, which is 26
            // values. One value is never added.
            int randomI = Random.Range ( 0, totalIcan + 1 );
            if ( !indexList.Contains ( randomI ) )
            {
                indexList.Add ( randomI );
                currentI += 1;
                Debug.Log ( randomI );
            }


            if ( currentI == totalIcan )
            {
                Debug.Log ( "Break while" );
            }
        }
    }
}
