/*
 * Builds this blueprint's tutorial as fourteen steps. Text steps alternate with placement steps: a
 * multiple-asset step, an asset step, a grave stacking step, another asset step and a second
 * multiple-asset step. All steps are created first and initialized afterward, and each step's
 * Initialization signature matches the type created at that index.
 */
using UnityEngine;

public class X_Blueprint_SkeletonStrike : X_Blueprint
{

    /// <summary>
    /// Hidden from the Unity inspector.
    /// </summary>
    [HideInInspector]
    public X_Asset graveSpecific;

    #region METHODS
    public override void InitializeSteps()
    {
        steps = new Step[14];

        steps[0] = new StepText(game, this);
        steps[1] = new StepText(game, this);
        steps[2] = new StepText(game, this);
        steps[3] = new StepText(game, this);
        steps[4] = new StepMultipleAssets(game, this);
        steps[5] = new StepAsset(game, this);
        steps[6] = new StepStackGraveSkeletonStrike(game, this);
        steps[7] = new StepText(game, this);
        steps[8] = new StepText(game, this);
        steps[9] = new StepAsset(game, this);
        steps[10] = new StepMultipleAssets(game, this);
        steps[11] = new StepText(game, this);
        steps[12] = new StepText(game, this);
        steps[13] = new StepText(game, this);
        
        
        steps[0].Initialization("Hi friend of the night! CLICK me and I will tell you a secret." ,new Vector3(0, 0, 0));
        steps[1].Initialization("My name is Harald. I used to farm in this village, but those days it has a curse on it...", new Vector3(0, 0, 0));
        steps[2].Initialization("A curse so scary that my wife and I are the last villagers. It's ghost town here...", new Vector3(-3, 0, 0));
        steps[3].Initialization("Every night the skeletons arise... At this exact position. But I've got no fear!", new Vector3(-10, 0, -2.5f));
        // Multiple-asset steps take parallel arrays of asset keys and positions, one entry each
        // here, and end with a true flag.
        steps[4].Initialization("Find a skeleton in your inventory and drop it next to me.", new Vector3(-10, 0, -2.5f), new string[] { "x_skeleton" }, new Vector3[] { new Vector3(-10, 0, -4.25f) }, true);
        // The asset step gets a message, a position, an asset key and two vectors. The last vector
        // here is (0, 90, 0), where the other asset steps use zero.
        steps[5].Initialization("Hold on! What's that! There is a dead body underneath the ground. Holy!", new Vector3(-9, 0, -2.5f), "x_grave", new Vector3(-10.25f, 0, -5.25f), new Vector3(0, 90, 0));
        // The stacking step takes an asset key and a count, here "x_skeleton" and 1.
        steps[6].Initialization("BRING HIM BACK! Tear the skeleton into the grave!", new Vector3(-9, 0, -2.5f), "x_skeleton", 1);
        steps[7].Initialization("We can only pray that the curse will eventually fade.", new Vector3(-10, 0, -4.25f));
        steps[8].Initialization("But in case it won't...", new Vector3(-10, 0, -2.5f));
        steps[9].Initialization("Construct a fire tower to defend! It's not going to be cold here!", new Vector3(-8.5f, 0, 4.25f), "x_tower_fire", new Vector3(-11.25f, 0, 7.25f), new Vector3(0, 0, 0));
        // The key and position arrays both hold three entries, so each "x_lantern" pairs with the
        // position at the same index.
        steps[10].Initialization("Holy fire!!! Reinforce the barricade with three oil lanterns in front of the farm!", new Vector3(-1f, 0, 3.25f), new string[] { "x_lantern", "x_lantern", "x_lantern"}, new Vector3[] { new Vector3(0, 0, 5.25f), new Vector3(1.5f, 0, 2.5f), new Vector3(5.25f, 0, 1.25f) }, true);
        steps[11].Initialization("Thanks for your help... Oh! Do you hear this noise?", new Vector3(-3.5f, 0, 4.25f));
        steps[12].Initialization("THEY ARE COMING! Defend yourself!", new Vector3(-3.5f, 0, 4.25f));
        steps[13].Initialization("Don't forget to share your game after winning it.", new Vector3(-3.5f, 0, 4.25f));
    }

    #endregion
}
