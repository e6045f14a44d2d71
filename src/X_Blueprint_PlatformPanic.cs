/*
 * Sets up a three-step text tutorial for the platform world. Every message is anchored at the
 * ambassador start point (0, 1, 0).
 */
using UnityEngine;

//--------------------
public class X_Blueprint_PlatformPanic : X_Blueprint {
    //--------------------
    public X_Blueprint_PlatformPanic(){
    }
    
    //--------------------
    override public Vector3 AmbassadorStartPosition(){
        return new Vector3(0f, 1f, 0f);
    }

    //--------------------
    override public void InitializeSteps (){
        // Indices 0 to 2 used below must all exist in this array, and each step here is a text
        // step.
        steps = new Step[3] {
            new StepText(game, this),
            new StepText(game, this),
            new StepText(game, this)
        };

        
        steps[0].Initialization( "Hi there, great you found me! Please CLICK me."
                                 , AmbassadorStartPosition()
                                 );
        // This anchor repeats the start point rather than calling AmbassadorStartPosition, so
        // changing the start point leaves it behind.
        steps[1].Initialization( "My name is Bill the Bull and I'm completely lost with modern technology :(" 
                                 , new Vector3(0f, 1f, 0f)
                                 );
        steps[2].Initialization( "Do you help me to apply to this digital world?" 
                                 , new Vector3(0f, 1f, 0f)
                                 );
    }
}
