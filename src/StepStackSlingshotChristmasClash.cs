/*
 * Takes the asset placed on the right of blueprint step 6's ghost, stores it as the blueprint's
 * slingshot asset, logs it, and starts the specific step with it.
 */
using UnityEngine;
using UnityEngine.UI;

public class StepStackSlingshotChristmasClash : StepStack {

	public StepStackSlingshotChristmasClash(Game game, X_Blueprint blueprint) : base(game, blueprint){
	}

    public override void GetSpecificAsset(){
        StepAsset stepAsset = (StepAsset)blueprint.steps [6];
        // The cast throws InvalidCastException unless the blueprint is an
        // X_Blueprint_ChristmasClash.
        X_Blueprint_ChristmasClash christmasClash = (X_Blueprint_ChristmasClash)blueprint;
        christmasClash.slingshotSpecific = stepAsset.assetGhost.rightAssetPlaced;

        assetSpecific = christmasClash.slingshotSpecific;

		Debug.Log (assetSpecific);
		StartStepSpecific (assetSpecific);
	}
}
