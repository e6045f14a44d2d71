/// <summary>
/// Takes the asset placed at blueprint step 12 as the altar asset and starts the specific step with
/// it.
/// </summary>
public class StepStackAltar : StepStack
{
  public StepStackAltar(Game game, X_Blueprint blueprint): base (game, blueprint)
  {

  }

  override public void GetSpecificAsset()
  {
    // Get the specific assets on the stack
    StepAsset stepAsset = (StepAsset)blueprint.steps[12];
    // The cast throws unless the blueprint is a forest fortress one.
    X_Blueprint_ForestFortress forestFortress = (X_Blueprint_ForestFortress)blueprint;
    forestFortress.altarSpecific = stepAsset.assetGhost.rightAssetPlaced;

    assetSpecific = forestFortress.altarSpecific;

    UnityEngine.Debug.Log(assetSpecific);
    StartStepSpecific(assetSpecific);
  }
}
