/*
 * Takes the asset placed on the sixth blueprint step's ghost, stores it on the alien invasion
 * blueprint, and starts the specific step with it.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class StepStackPortal : StepStack {
    public StepStackPortal(Game game, X_Blueprint blueprint) : base(game, blueprint) {
    }
    public override void GetSpecificAsset() {
        // Both casts throw if this step or the blueprint has another type.
        StepAsset stepAsset = (StepAsset)blueprint.steps[5];
        X_Blueprint_AlienInvasion alienInvasion = (X_Blueprint_AlienInvasion)blueprint;
        alienInvasion.altarSpecific = stepAsset.assetGhost.rightAssetPlaced;
        assetSpecific = alienInvasion.altarSpecific;
        Debug.Log(assetSpecific);
        StartStepSpecific(assetSpecific);
    }
}
