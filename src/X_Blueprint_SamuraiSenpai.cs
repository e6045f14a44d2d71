/*
 * Builds this blueprint's tutorial as four steps: three text steps, then one asset step. Each step
 * gets a message and a position. The asset step also gets the "x_archway" key and two vectors.
 */
using UnityEngine;

public class X_Blueprint_SamuraiSenpai : X_Blueprint
{
    #region METHODS
    public override void InitializeSteps()
    {
        steps = new Step[4];

        steps[0] = new StepText(game, this);
        steps[1] = new StepText(game, this);
        steps[2] = new StepText(game, this);
        steps[3] = new StepAsset(game, this);
        
        steps[0].Initialization("Konnichiwa! I am Hattori and I am the shogun of the samurai!", new Vector3(0, 0, 0));
        steps[1].Initialization("We are getting attacked and as samurai we have to defend our village by activating all archways!", new Vector3(0, 0, 0));
        steps[2].Initialization("You can see one over here. To activate it, you have to run through it.", new Vector3(-4, 0, 2));
        steps[3].Initialization("Let's place another one over here to show the samurai the way!", new Vector3(-2, 0, 5), "x_archway", new Vector3(-2, 0, 6), new Vector3(0, 0, 0));
    }

    
    #endregion
}
