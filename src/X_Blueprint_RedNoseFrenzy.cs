/*
 * Builds this blueprint's tutorial as seven steps. Three text steps come first, then an asset
 * step, then a slingshot stacking step, then two closing text steps. All steps are created before
 * any is initialized. Each step gets a message and a position. The asset step also gets an asset
 * key and two vectors, and the stacking step an asset key and a count.
 */
using UnityEngine;

public class X_Blueprint_RedNoseFrenzy : X_Blueprint
{
    /// <summary>
    /// Hidden from the Unity inspector.
    /// </summary>
    [HideInInspector]
    public X_Asset slingshotSpecific;


    #region METHODS
    public override void InitializeSteps()
    {
        steps = new Step[7];

        steps[0] = new StepText(game, this);
        steps[1] = new StepText(game, this);
        steps[2] = new StepText(game, this);
        steps[3] = new StepAsset(game, this);
        steps[4] = new StepStackSlingshotRedNose(game, this);
        steps[5] = new StepText(game, this);
        steps[6] = new StepText(game, this);
        
        steps[0].Initialization("Hi, great to see you! Today is Red Nose Day!", new Vector3(0, 0, 0));
        steps[1].Initialization("My name is Chappy and together we can celebrate!", new Vector3(0, 0, 0));
        steps[2].Initialization("If only all uf us had their red noses on ... :(", new Vector3(-1.25f, 1.75f, 1.5f));
        steps[3].Initialization("We need a slingshot. Place one from the inventory at this position.", new Vector3(-4.5f, 0, -0.25f), "x_slingshotrednose", new Vector3(-5, 0, -1), new Vector3(0, 0, 0));
        steps[4].Initialization("This guy! Move him into the slingshot. We'll attach a red nose on him right now :)" , new Vector3(-3, 1, 0.5f), "x_bird", 1);
        steps[5].Initialization("Perfect. Now you can throw all our friends and let them collect the red noses in the level.", new Vector3(-3, 0.5f, 0.5f));
        steps[6].Initialization("Have fun. Don't forget to share your game and visit our fundraisers on Facebook!", new Vector3(-3, 0.5f, 0.5f));
    }

    
    #endregion
}
