/*
 * Gives the slingshot an endless supply: after each base shot it spawns a new item of the same
 * slug at (1000, 1000, 1000) and equips it in the first equipment holder, and its failure check
 * does nothing.
 */
using UnityEngine;

public class X_Controls_SlingshootInfinite : X_Controls_Slingshoot {
	public override void Initialization (Game game, X_Asset asset) {
		base.Initialization (game, asset);
	}
	
	public override void CallFailureWhenAllShotsAreMissed() {}

	public override void Shoot ()
	{
		base.Shoot ();

		X_Asset bullettPrefab = (X_Asset)game.assets.talnovoAssetBundles.GetLoadedItemBySlug(assetToShoot.slug);
		X_Asset newBullet = game.assets.AddAsset(bullettPrefab, new Vector3(1000, 1000, 1000), assetToShoot.slug, -1, true);
		
		this.asset.anatomy.allEquipmentHolders[0].Equip(newBullet);
	}
}
