/*
 * Schedules the GameObject carrying this component for destruction once init's delay has passed.
 */
using UnityEngine;

public class autokill : MonoBehaviour {

    public void init(float atime)
    {
        Destroy(this.gameObject, atime);
    }
}
