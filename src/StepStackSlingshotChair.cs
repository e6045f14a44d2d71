/*
 * Takes the asset placed in the blueprint's seventh step (index 6) and stores it on the blueprint
 * and as this stack's specific asset. It then starts the specific step; either cast throws if the
 * types differ.
 */
using UnityEngine;

public class StepStackSlingshotChair : StepStack {
	public StepStackSlingshotChair(Game game, X_Blueprint blueprint) : base(game, blueprint){
	
	}
	
	public override void GetSpecificAsset () {
		StepAsset step = (StepAsset)blueprint.steps[6];
		X_Blueprint_CrispyCrackers myBlueprint = (X_Blueprint_CrispyCrackers)blueprint;
		myBlueprint.slingshotChairSpecific = step.assetGhost.rightAssetPlaced;
		assetSpecific = myBlueprint.slingshotChairSpecific;
		Debug.Log(assetSpecific);
		StartStepSpecific (assetSpecific);
	}
}
