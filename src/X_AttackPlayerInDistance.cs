/*
 * Collects enemies for a non-player character: every living, active, aggressive character whose
 * fraction differs from this one's is added to its targetsToAttack.
 */
using UnityEngine;

public class X_AttackPlayerInDistance : X_AttackTarget {
	private X_CharacterAsset characterAsset;

	public override void Initialization (Game game, X_Asset asset) {
		base.Initialization (game, asset);

	}

    public override void AddIndividualTargets()
    {
		if (null == asset.characterAsset) {
			return;
		}

		// The currently controlled player's asset never gathers targets here.
		if (game.assets.currentPlayerAsset == asset) {
			return;
		}

		foreach (X_Asset assetInScene in game.assets.assets) {
			X_CharacterAsset characterAsset = assetInScene.GetComponent<X_CharacterAsset> ();
			if (assetInScene.isDead) {
				continue;
			}

			if (!assetInScene.gameObject.activeInHierarchy) {
				continue;
			}

			if (null == characterAsset) {
				continue;
			}
			if (!characterAsset.isAggressive) {
				continue;
			}

			// Neutral on either side blocks targeting, e.g. a Neutral character neither attacks
			// nor is attacked.
			if (characterAsset.fraction == asset.characterAsset.fraction ||
				characterAsset.fraction == X_CharacterAsset.Fraction.Neutral ||
				asset.characterAsset.fraction == X_CharacterAsset.Fraction.Neutral) {
				continue;
			}

			asset.characterAsset.targetsToAttack.Add (assetInScene);
		}
    }

}
