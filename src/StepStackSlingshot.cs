/// <summary>
/// Takes the asset placed at blueprint step 9 as the slingshot asset and starts the specific step
/// with it.
/// </summary>
public class StepStackSlingshot : StepStack
{
  public StepStackSlingshot(Game game, X_Blueprint blueprint): base (game, blueprint)
  {

  }

  override public void GetSpecificAsset()
  {
    // Get the specific assets on the stack
    StepAsset stepAsset = (StepAsset)blueprint.steps[9];
    // The explicit cast throws InvalidCastException unless the blueprint is an
    // X_Blueprint_FeatherFrenzy.
    X_Blueprint_FeatherFrenzy featherFrenzy = (X_Blueprint_FeatherFrenzy)blueprint;
    featherFrenzy.slingshotSpecific = stepAsset.assetGhost.rightAssetPlaced;

    assetSpecific = featherFrenzy.slingshotSpecific;

    UnityEngine.Debug.Log(assetSpecific);
    StartStepSpecific(assetSpecific);
  }
}
