/*
 * Defines the pirate world tutorial as five steps and sets the ambassador's start point. Four
 * steps show text at a position. The third also names a cannon prefab and passes two more vectors.
 */
using UnityEngine;


//--------------------
public class X_Blueprint_PirateWorld : X_Blueprint {
    //--------------------
    public X_Blueprint_PirateWorld(){
    }
    //--------------------
    override public Vector3 AmbassadorStartPosition(){
        return new Vector3(0, 1.6f, 0);
    }
    //--------------------
    override public void InitializeSteps (){
        // Each index's step type is paired with the arguments passed to it below, so reordering
        // one means reordering the other.
        steps = new Step[5] {
            new StepText(game, this),
            new StepText(game, this),
            new StepAsset(game, this),
            new StepText(game, this),
            new StepText(game, this)
        };
        
        // Reuses AmbassadorStartPosition, so the opening message sits at (0, 1.6, 0).
        steps[0].Initialization( "Hi there! I'm Katarina and i hope you will help me." 
                                 , AmbassadorStartPosition()
                                 );
        steps[1].Initialization( "The colonists excavated a treasure east of here. We have to stop them!" 
                                 , new Vector3(37, 1.6f, -12f)
                                 );
        // Only this asset step takes a prefab name and two extra vectors. Its anchor (5, 1.6, -2)
        // differs from the second vector (7, 1.7, -2).
        steps[2].Initialization( "First, lets build a cannon to have more combat power against the colonists" 
                                 , new Vector3(5f, 1.6f, -2f)
                                 , "x_cannon_pirate"
                                 , new Vector3 (7f, 1.7f, -2f)
                                 , Vector3.zero
                                 );
        // The last two steps share the anchor (0, 1.6, 0), which is also the start point.
        steps[3].Initialization ( "I must lure the colonists away from the treasure chest to get the treasure and win the game, let's go!"
                                , new Vector3( 0f, 1.6f, 0f)
                                );
        steps[4].Initialization ( ":-)"
                                , new Vector3( 0f, 1.6f, 0f)
                                );
    }
}
