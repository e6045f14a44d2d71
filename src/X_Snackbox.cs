/*
 * OnBlast runs the base handling and then breaks the box. Breaking clears the selection if this
 * box is selected, then spawns ten randomly rotated copies of boxContent at its position.
 */
using UnityEngine;

public class X_Snackbox : X_Asset
{
	public X_Asset boxContent;

	protected override void UpdateChild()
	{
	}

	public override void OnBlast()
	{
		base.OnBlast();
		Break();
	}

	public void Break(bool triggeredByButton = false)
	{
		if(isSelected)
		{
			game.controls.selectAndDrag.SelectAsset(null);
		}

		for (int i = 0; i < 10; i++)
		{
			X_Asset asset = game.assets.AddAsset(boxContent, transform.position, boxContent.slug);
			asset.gameObject.transform.Rotate(Random.Range(-360f, 360f), Random.Range(-360f, 360f), Random.Range(-360f, 360f));
		}
	}
}
