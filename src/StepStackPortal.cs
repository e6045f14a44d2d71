using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class StepStackPortal : StepStack {
    public StepStackPortal(Game game, X_Blueprint blueprint) : base(game, blueprint) {
    }
    public override void GetSpecificAsset() {
        // Both casts throw unless index 5 holds a StepAsset and the blueprint is
        // X_Blueprint_AlienInvasion.
        StepAsset altar = (StepAsset)blueprint.steps[5];
        X_Blueprint_AlienInvasion infection = (X_Blueprint_AlienInvasion)blueprint;
        infection.altarSpecific = altar.assetGhost.rightAssetPlaced;
        assetSpecific = infection.altarSpecific;
        Debug.Log(assetSpecific);
        StartStepSpecific(assetSpecific);
    }
}
