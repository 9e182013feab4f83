using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Tile placement.
/// This class will instance Tiles in place.
/// There are 3 different kind of tiles, Buildable, Unbuildable and Deployable.
/// </summary>
public class TilePlacement
{
	private List<Vector3> DefaultBuildablePosition;	// Where user can build building
	private List<Vector3> DefaultDeployablePosition; // Where AI can deploy their defence
	private string GreenTilePath= "ArtAsset/ScnProp/pfb_buildableTile";	// Path to the Green tile
	private string RedTilePath = "ArtAsset/ScnProp/pfb_unbuildableTile"; // Path to the Red tile
	private string DeployTilePath = "ArtAsset/scnProp/pfb_deployable";
	private string AttackTilePath = "ArtAsset/scnProp/pfb_attacktile";
	public TilePlacement ()
	{

	

	}
	/// <summary>
	/// Init the tile placement.
	/// At the beginning, it will gather buildable tile and deployable tile as default
	/// </summary>
	/// <param name="amanager">Amanager.</param>
	public void InitTilePlacement(dataManager amanager)
	{
		// The lists are kept by reference as returned, so every show method reads them as they are
		// at call time; this must run before any show method or the loops meet null.
		DefaultBuildablePosition = amanager.getFriendlyBuildablePos();
		DefaultDeployablePosition = amanager.getAIDeployablePos();
	}
	/// <summary>
	/// Shows the buildable tile.
	/// </summary>
	/// <param name="redtileposition">Redtileposition.</param>
	public void showBuildableTile(List<Vector3> redtileposition)
	{
		// Red tiles come from the passed list even if a position is not a default buildable one,
		// while green tiles only cover default positions that are not red.
		for(int i =0;i<redtileposition.Count;i++)
		{
			instanceRedTile( redtileposition[i]);
		}
		foreach(Vector3 position in DefaultBuildablePosition)
		{
			// Contains compares Vector3 values with Unity's approximate equality, so positions
			// must match the default list to within a tiny tolerance or both a red and a green
			// tile appear.
			if(!redtileposition.Contains(position))
				instanceGreenTile(position);
		}
		
	}
	/// <summary>
	/// Shows the buildable mechbay tile.
	/// </summary>
	/// <param name="BuildablePosition">Buildable position.</param>
	public void showBuildableMechbayTile(List<Vector3> BuildablePosition)
	{
		foreach(Vector3 position in DefaultBuildablePosition)
		{
			// Here the passed list marks the good positions, the reverse of showBuildableTile, so
			// an empty list turns every default position red.
			if(!BuildablePosition.Contains(position))
				instanceRedTile(position);
			else
				instanceGreenTile(position);
		}
	}
	/// <summary>
	/// Shows the deployable tile.
	/// </summary>
	/// <param name="aibldposition">Aibldposition.</param>
	public void showDeployableTile(List<Vector3> aibldposition)
	{
		foreach(Vector3 position in DefaultDeployablePosition)
		{
			// An AI building on a deployable position makes it red; an empty list shows every
			// deployable position as deployable.
			if(aibldposition.Contains(position))
				instanceRedTile(position);
			else
				instanceDeployableTile(position);
		}
	}
	/// <summary>
	/// Shows the launchable mechbay.
	/// </summary>
	/// <param name="avaibleposition">Avaibleposition.</param>
	public void showLaunchableMechbay(List<Vector3> avaibleposition)
	{

		foreach(Vector3 position in DefaultBuildablePosition)
		{
			if(!avaibleposition.Contains(position))
				instanceRedTile(position);
			else
				instanceGreenTile(position);
 		}


	}
	/// <summary>
	/// Shows the launchable missilesilo.
	/// </summary>
	/// <param name="avaiblePosition">Avaible position.</param>
	public void showLaunchableMissilesilo(List<Vector3> avaiblePosition)
	{
		// Only blocked positions get a tile; available ones are left bare, unlike
		// showLaunchableMechbay which also draws green tiles.
		foreach(Vector3 position in DefaultBuildablePosition)
		{
			if(!avaiblePosition.Contains(position))
			{
				instanceRedTile(position);
			}
		}
	}
	/// <summary>
	/// Shows the attackable position.
	/// </summary>
	public void showAttackablePosition()
	{
		foreach(Vector3 position in DefaultDeployablePosition)
		{
			instanceAttackableTile(position);
		}
	}
	/// <summary>
	/// Instances the red tile.
	/// </summary>
	/// <param name="position">Position.</param>
	void instanceRedTile(Vector3 position)
	{
		// Each call loads and instantiates a new tile with no check for an existing one, so
		// showing twice without HideAllTiles stacks duplicate tiles.
		GameObject go = Object.Instantiate(Resources.Load(RedTilePath)) as GameObject;
		go.transform.position = position;
		go.tag = "UnbuildableTile";
	}
	/// <summary>
	/// Instances the green tile.
	/// </summary>
	/// <param name="position">Position.</param>
	void instanceGreenTile(Vector3 position)
	{
		GameObject go = Object.Instantiate(Resources.Load(GreenTilePath)) as GameObject;
		go.transform.position = position;
		go.tag = "BuildableTile";
	}
	/// <summary>
	/// Instances the deployable tile.
	/// </summary>
	/// <param name="position">Position.</param>
	void instanceDeployableTile(Vector3 position)
	{
		GameObject go = Object.Instantiate(Resources.Load(DeployTilePath)) as GameObject;
		go.transform.position = position;
		go.tag = "DeployableTile";
	}
	/// <summary>
	/// Instances the attackable tile.
	/// </summary>
	/// <param name="position">Position.</param>
	void instanceAttackableTile(Vector3 position)
	{
		GameObject go = Object.Instantiate(Resources.Load(AttackTilePath)) as GameObject;
		go.transform.position = position;
		// Attack tiles share the DeployableTile tag so that HideAllTiles removes them with the
		// deployable ones.
		go.tag = "DeployableTile";
	}
	/// <summary>
	/// Hides all tiles.
	/// </summary>
	public void HideAllTiles()
	{
		// Tags are the only record of spawned tiles, so a tile made with any other tag is never
		// removed here.
		GameObject[] greenTiles = GameObject.FindGameObjectsWithTag("BuildableTile");
		GameObject[] redTiles = GameObject.FindGameObjectsWithTag("UnbuildableTile");
		GameObject[] deployabletiles = GameObject.FindGameObjectsWithTag("DeployableTile");
		foreach(GameObject atile in greenTiles)
		{
			// Destroy takes effect at the end of the frame, so tiles found again within the same
			// frame are still present.
			Object.Destroy(atile);
		}
		foreach(GameObject atile in redTiles)
		{
			Object.Destroy(atile);
		}
		foreach(GameObject atile in deployabletiles)
		{
			Object.Destroy(atile);
		}
	}
}
