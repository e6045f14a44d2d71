/*
 * Fruit asset that, when blasted, logs a message, runs the base blast handling and spawns a
 * split-coconut prefab matching its position, rotation and scale under the scene's asset
 * container.
 */
using UnityEngine;

public class X_Fruit : X_Asset
{
	#region references

	public GameObject coconutSplitPrefab;

	#endregion

	#region properties	

	#endregion

	#region initialization

	#endregion

	protected override void UpdateChild ()
	{
	}

	public override void OnBlast ()
	{

		print ("BLAST 1x");
		base.OnBlast ();
		Break (false);
	}

	public void Break (bool triggeredByButton = false)
	{
		// stop selecting
		if (isSelected) {
			game.controls.selectAndDrag.SelectAsset (null);
		}
		
		// set coconut split instead
		GameObject coconutSplit = (GameObject)Instantiate (coconutSplitPrefab, transform.position, transform.rotation);
		coconutSplit.transform.localScale = transform.localScale;
		coconutSplit.transform.parent = game.scene.assetStuff.transform;
	}
}
