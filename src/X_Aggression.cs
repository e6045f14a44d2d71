using System.Collections.Generic;
using UnityEngine;

/* X_Aggression is an enemy AI that focuses on finding and attacking another Asset*/
public class X_Aggression : X_Attack {

	private X_Asset specificTarget;

	private HashSet<string> targetTypes = new HashSet<string>();

	/* If no targets are found for attacking, keep the power active*/
	protected override void OnNoEnemyFound() {
	}

	/* Call the parent class and clear the targetTypes*/
	public override void Recycle() {
		base.Recycle();
		targetTypes.Clear();
		specificTarget = null;
	}

	/* Add a target for the AI to search for */
	public void AddTargetType(string slug) {
		targetTypes.Add(slug);
	}

	/* Find the closest target that needs to be attacked*/
	protected override X_Asset GetClosestTarget() {
		// The search starts at infinity so the first living candidate always wins.
		float closestDistance = float.PositiveInfinity;
		float length = 0;
		// A set keeps an asset from being counted twice when several slugs match it.
		HashSet<X_Asset> targets = new HashSet<X_Asset>();
		X_Asset result = null;
		// A target set through SetTarget overrides the search, even if that target is dead.
		if (specificTarget == null) {
			foreach (string assetSlug in targetTypes) {
				targets.UnionWith(game.assets.GetAssetsBySlug(assetSlug, false));
			}
			// Removes itself so an asset never picks itself as a target.
			targets.Remove(asset);
			foreach (X_Asset possibleTarget in targets) {
				if (possibleTarget != null && !possibleTarget.isDead) {
					length = Vector3.Distance(asset.transform.position, possibleTarget.gameObject.transform.position);
					if (closestDistance > length) {
						closestDistance = length;
						result = possibleTarget;
					}
				}
			}
		} else {
			result = specificTarget;
		}
		return result;
	}

	/* Call when you want to attack a certain target.*/
	public void SetTarget(X_Asset target) {
		specificTarget = target;
	}
}
