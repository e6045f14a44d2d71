/*
 * Banana asset that, when blasted, spawns a split-banana prefab with its own position, rotation
 * and scale, parented under the scene's asset container.
 */
using UnityEngine;

public class X_Banana : X_Asset
{
	#region references

	new Renderer renderer;
	public GameObject bananaSplitPrefab;

	#endregion

	#region properties	

	#endregion

	#region initialization

	protected override void InitializationChild ()
	{
		renderer = GetComponentInChildren<Renderer> ();
	}

	#endregion
	protected override void UpdateChild ()
	{
	}

	public override void OnBlast ()
	{
		base.OnBlast ();
		Break (false);
	}

	public void Break (bool triggeredByButton = false)
	{
		// stop selecting
		if (isSelected) {
			game.controls.selectAndDrag.SelectAsset (null);
		}
		
		// set banana split instead
		GameObject bananaSplit = (GameObject)Instantiate (bananaSplitPrefab, transform.position, transform.rotation);
		bananaSplit.transform.localScale = transform.localScale;
		print (bananaSplit);
		print (game.scene.assetStuff);
		bananaSplit.transform.parent = game.scene.assetStuff.transform;
	}
}
