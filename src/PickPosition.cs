/*
 * Turns a screen point into a world pick by casting a ray from the given camera and testing only
 * the first collider it hits against a tag or component. Position pickers store that collider's
 * transform position in POSITION, and building pickers store the qualifying object in
 * selectedBuilding. Both values live on between calls, so the two getters return the latest
 * successful pick of their kind, not necessarily one from the last call.
 */
using UnityEngine;

public class PickPosition{
    
    Ray ray;
    RaycastHit hit;
    Vector3 POSITION;
    GameObject selectedBuilding;

    public PickPosition()
    {
    }

    /// <summary>
    /// Uses the collider's transform position rather than the ray's hit point, so picks snap to the
    /// tile origin; a tile hidden behind another collider can't be picked.
    /// </summary>
    public bool getBuildablePosition(Vector3 aposition, Camera acam)
    {
        ray = acam.ScreenPointToRay(aposition);

        bool hit_result = false;
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.collider.gameObject.tag == "BuildableTile")
            {
                POSITION = hit.collider.transform.position;
                hit_result = true;                             
            }
               
        }

        return hit_result;
       
    }

    public bool getDeployablePosition(Vector3 aposition, Camera acam)
    {
        ray = acam.ScreenPointToRay(aposition);

        bool hit_result = false;
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.collider.gameObject.tag == "DeployableTile")
            {
                POSITION = hit.collider.transform.position;
                hit_result = true;                             
            }
               
        }

        return hit_result;
    }

    public bool getTmpBldPosition(Vector3 aposition, Camera acam)
    {
        ray = acam.ScreenPointToRay(aposition);

        bool hit_result = false;
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.collider.gameObject.tag == "tmpBlds")
            {
                POSITION = hit.collider.transform.position;
                hit_result = true;                             
            }
               
        }

        return hit_result;
    }

    /// <summary>
    /// Unlike the launch and missile pickers, this one does not clear selectedBuilding first, so a
    /// miss keeps the earlier selection.
    /// </summary>
    public bool getBuildableMbay(Vector3 aposition, Camera acam)
    {
        ray = acam.ScreenPointToRay(aposition);

        bool hit_result = false;

        if (Physics.Raycast(ray, out hit))
        {
            GameObject hitted_collider = hit.collider.gameObject;
            if (hitted_collider.tag == "FriendlyBuilding")
            {
                if (hitted_collider.GetComponent<_bld_Mechbay>())
                {
                    _bld_Mechbay ascript = hitted_collider.GetComponent<_bld_Mechbay>();
                    if (ascript.CanThisBuildMech)
                    {
                        hit_result = true;
                        selectedBuilding = hitted_collider;
                    }
                }
            }
        }

        return hit_result;
    }

    /// <summary>
    /// The selection is cleared first, so a miss leaves getSelectedBuilding returning null.
    /// </summary>
    public bool getLaunchbleMbay(Vector3 aposition, Camera acam)
    {
        if (selectedBuilding != null)
        {
            selectedBuilding = null;
        }

        ray = acam.ScreenPointToRay(aposition);

        bool hit_result = false;

        if (Physics.Raycast(ray, out hit))
        {
            GameObject hitted_collider = hit.collider.gameObject;
            if (hitted_collider.tag == "FriendlyBuilding")
            {
                if (hitted_collider.GetComponent<_bld_Mechbay>())
                {
                    _bld_Mechbay ascript = hitted_collider.GetComponent<_bld_Mechbay>();
                    // A bay qualifies only if it can launch and its mech is in base.
                    if (ascript.CanThisBuildLaunch && ascript.IsMechInBase)
                    {
                        hit_result = true;
                        selectedBuilding = hitted_collider;
                    }
                }
            }

            //for operation 
            if (hitted_collider.tag == "FriendlyMech")
            {
                selectedBuilding = hitted_collider.GetComponent<_mech_behavior>().MECHBAY.gameObject;
                hit_result = true;
            }
        }

        return hit_result;
    }

    /// <summary>
    /// No tag check is made: any object with _bld_offensive that is not on cooldown qualifies.
    /// </summary>
    public bool getAttackableMissile(Vector3 aposition, Camera acam)
    {
        if (selectedBuilding != null)
        {
            selectedBuilding = null;
        }

        ray = acam.ScreenPointToRay(aposition);

        GameObject hitted_collider = null;
        bool hit_result = false;
        if (Physics.Raycast(ray, out hit))
        {
            hitted_collider = hit.collider.gameObject;
            if (hitted_collider.GetComponent<_bld_offensive>())
            {
                _bld_offensive ascript = hitted_collider.GetComponent<_bld_offensive>();
                if (!ascript.IsBldOnCoolDown())
                {
                    selectedBuilding = hitted_collider;
                    hit_result = true;
                }
            }
        }

        return hit_result; 
    }

    /// <summary>
    /// Anything except the cursor counts, including buildings and terrain.
    /// </summary>
    public bool getAttackPosition (Vector3 aposition, Camera acam)
    {
        ray = acam.ScreenPointToRay(aposition);
        bool hit_result = false;
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.collider.tag != "TargetPos")
            {
                POSITION = hit.collider.gameObject.transform.position;
                hit_result = true;
            }
        }

        return hit_result;
    }

    /// <summary>
    /// Only the cursor counts; POSITION is left unchanged, so the earlier target is kept.
    /// </summary>
    public bool getTargetConfirmation(Vector3 aposition, Camera acam)
    {
        ray = acam.ScreenPointToRay(aposition);
        bool hit_result = false;

        if (Physics.Raycast(ray, out hit))
        {
            if (hit.collider.gameObject.tag == "TargetPos")
            {
                hit_result = true;
            }
        }

        return hit_result;
    }

    public Vector3 getPickedPosition()
    {
        return this.POSITION;
    }

    public GameObject getSelectedBuilding()
    {
        return selectedBuilding;
    }
    
}
