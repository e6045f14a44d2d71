using System.Collections.Generic;
using UnityEngine;

public class X_AttackTargetsOfType : X_AttackTarget {
	/* The names of assets that this attack looks for*/
	List<string> typeSlugs = new List<string>();

	public override void Initialization (Game game, X_Asset asset) {
		base.Initialization (game, asset);
	}

	/* Add a target type to the attack list */
	public void AddTargetType(string slug) {
		typeSlugs.Add(slug);
	}

	/* Remove a type from the finding list */
	public void RemoveTargetType(string slug) {
		typeSlugs.Remove(slug);
	}

	public override void AddIndividualTargets() {
		if (null == asset.characterAsset) {
			return;
		}

		foreach (string typeSlug in typeSlugs) {
			List<X_Asset> assets = game.assets.GetAssetsBySlug (typeSlug, false);
			// This loop variable hides the asset field, so the owner is reached through
			// this.asset.
			foreach (X_Asset asset in assets) {
				if (!asset.gameObject.activeInHierarchy) {
					continue;
				}

				// Invincible assets are skipped here, unlike in X_AttackPlayerInDistance.
				if (asset.isDead || asset.invincible) {
					continue;
				}

				this.asset.characterAsset.targetsToAttack.Add (asset);
			}
		}
	}
}
