/*
 * Spawns a transport craft for one mech trip and hands the route, the mech and the side to a
 * _transportbehavior added to that craft. Once init returns, this class plays no further part in
 * the trip.
 */
using UnityEngine;

public class _transportlauncher
{

    Vector3 targetPos;
    Vector3 mechpos;
    Transform mech;
    Side mySide;
    string enemyTag;

    public _transportlauncher(){}

    /// <summary>
    /// Flight height is 250 above the pickup point. Outbound, a player craft starts 500 ahead on +z
    /// with yaw 180, and an AI craft starts 500 back on -z with yaw 0. When returning, both start
    /// at the pickup z with the opposite yaw. Example: a player craft heading out from a pickup at
    /// (10, 0, 100) starts at (10, 250, 600).
    /// </summary>
    public void init(Vector3 pickupPos, Vector3 dropPos, Transform amech, Side aside, bool isReturning = false)
    {
        string transportPath = string.Empty;
        float initialZ = 0;
        float initialHeight = pickupPos.y + 250;
        float maxDis = 500;
        Vector3 initialEuler = new Vector3(0, 0, 0);

        Vector3 initialPos;
        string teamTag = string.Empty;
        mech = amech;
        mySide = aside;

        switch(aside)
        {
            case Side.Player:
                if (isReturning)
                {
                    initialZ = pickupPos.z;
                }
                else
                {
                    initialZ = pickupPos.z + maxDis;
                }
                transportPath = "ArtAsset/transport/pfb_transport_f";
                if(!isReturning){
                    initialEuler = new Vector3(0, 180, 0);
                }
                else
                {
                    initialEuler = new Vector3(0, 0, 0);
                }
                teamTag = "FriendlyAirForce";
            break;
            
            case Side.AI:
                if (isReturning)
                {
                    initialZ = pickupPos.z;
                }
                else
                {
                    initialZ = pickupPos.z - maxDis;
                }
                transportPath = "ArtAsset/transport/pfb_transport_a";
                if(!isReturning){
                    initialEuler = new Vector3(0, 0, 0);
                }
                else
                {
                    initialEuler = new Vector3(0, 180, 0);
                }
                teamTag = "AIAirForce";
            break;
        }

        initialPos = new Vector3(pickupPos.x, initialHeight, initialZ);
        // The target height follows the drop point's own height plus 250, not the pickup's height.
        targetPos = new Vector3(dropPos.x, dropPos.y + 250, dropPos.z);
        // Directly above the pickup at flight height; passed to the behaviour along with the
        // target.
        mechpos = new Vector3(pickupPos.x, initialHeight, pickupPos.z);

        GameObject transportObject = Object.Instantiate(Resources.Load(transportPath, typeof(GameObject))) as GameObject;
        transportObject.transform.position = initialPos;
        transportObject.transform.eulerAngles = initialEuler;
        // The tag is chosen per side above: FriendlyAirForce for the player and AIAirForce for the
        // AI.
        transportObject.tag = teamTag;

        // The behaviour is added, then fetched and initialised with the same side and returning
        // flag given to this method.
        transportObject.AddComponent<_transportbehavior>();
        transportObject.GetComponent<_transportbehavior>().init(mechpos, targetPos, mech, mySide, isReturning);
    }

}
