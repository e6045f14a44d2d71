/*
 * Each subclass overrides GetSpecificAsset to read the asset placed at one fixed step of its
 * blueprint, store it on the blueprint subtype and in assetSpecific, log it, then hand it to
 * StartStepSpecific.
 */
using UnityEngine;

// a step that's linked to a specifc asset. Only 2 examples "Slingshot" and "Grave"
#region Slingshot
public class StepStackSlingshotRedNose : StepStack {
	public StepStackSlingshotRedNose(Game game, X_Blueprint blueprint) : base(game, blueprint) {
	}

	public override void GetSpecificAsset() {
		// Index 3 must exist and hold a StepAsset, or the lookup or cast throws.
		var step = (StepAsset)blueprint.steps[3];
		var specificBlueprint = (X_Blueprint_RedNoseFrenzy)blueprint;
		specificBlueprint.slingshotSpecific = step.assetGhost.rightAssetPlaced; // refers to base RedNoseFrenzy (+] <> []-)
		assetSpecific = specificBlueprint.slingshotSpecific;
		Debug.Log(assetSpecific);

		StartStepSpecific(assetSpecific);
	}
}


#endregion

#region Grave
public class StepStackGraveSkeletonStrike : StepStack {

	public StepStackGraveSkeletonStrike(Game game, X_Blueprint blueprint) : base(game, blueprint) {
	}

	public override void GetSpecificAsset() {
		// Same pattern, but with step 5 and the skeleton blueprint subtype.
		var step = (StepAsset)blueprint.steps[5];
		var specificBlueprint = (X_Blueprint_SkeletonStrike)blueprint;
		specificBlueprint.graveSpecific = step.assetGhost.rightAssetPlaced;
		assetSpecific = specificBlueprint.graveSpecific;
		Debug.Log(assetSpecific);

		StartStepSpecific(assetSpecific);
	}
}

#endregion
