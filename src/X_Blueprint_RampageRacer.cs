/*
 * Builds the ten-step racer tutorial, with text steps between three placement steps: one for the
 * truck, one for six pylons and one for a ramp. Each step is anchored at its own scene position.
 * The class does not override AmbassadorStartPosition.
 */
using UnityEngine;

//--------------------
public class X_Blueprint_RampageRacer : X_Blueprint {
    //--------------------
    public X_Blueprint_RampageRacer(){
    }
//--------------------
	override public void InitializeSteps (){
        // By index, 4 and 7 are StepAsset and 5 is StepMultipleAssets; the rest are StepText. Each
        // index's Initialization arguments below match its kind.
        steps = new Step[10] {
            new StepText(game, this),
            new StepText(game, this),
            new StepText(game, this),
            new StepText(game, this),
            new StepAsset(game, this),
            new StepMultipleAssets(game, this),
            new StepText(game, this),
            new StepAsset(game, this),
            new StepText(game, this),
            new StepText(game, this)
        };

        // The first three steps all use the origin as their anchor, whether written as a new
        // vector or as Vector3.zero.
        steps[0].Initialization( "Hey! It's me! How are you doing?" , new Vector3(0, 0, 0));
        steps[1].Initialization("Call me Clark, I'm the roadworker here." , new Vector3(0, 0, 0));
        steps[2].Initialization( "After a hard day I'd love to go to the diner, but my car broke!" , Vector3.zero);
        steps[3].Initialization("Hell, what a mess! Wanna help me?" 
                               
                                , new Vector3(-4.75f, 0f, -7.25f)
                                );
        // The anchor (-14.5, 0, 1.75) and the second vector (-21, 0, 1.75) differ only in x. The
        // last vector holds 90 in its y component.
        steps[4].Initialization("Do you see the orange truck? Take it over and place it to the accorting starting spot." 
                                , new Vector3(-14.5f, 0f, 1.75f)
                                , "x_monstertruck"
                                , new Vector3 (-21f, 0f, 1.75f)
                                , new Vector3(0f, 90f, 0f)
                                );
        
        // Holds six copies of one prefab name, the same count as the six positions in the next
        // array.
        string[] prefabStringPylon = new string[6] {"x_pylonroadcone", "x_pylonroadcone", "x_pylonroadcone",
                                                    "x_pylonroadcone", "x_pylonroadcone", "x_pylonroadcone"};
        // Two rows of three at x = -13, -9 and -5: one row at z = 4 and one at z = -0.5.
        Vector3[] positionStepPylon = new Vector3[6] {new Vector3(-13f, 0f, 4f), new Vector3(-9f, 0f, 4f), new Vector3(-5f, 0f, 4f),
                                                      new Vector3(-13f, 0f, -0.5f), new Vector3(-9f, 0f, -0.5f), new Vector3(-5f, 0f, -0.5f)};
        // Passes the two arrays plus a trailing boolean flag to the multi-asset step. Its anchor
        // (-7, 0, 1.5) lies between the two pylon rows.
        steps[5].Initialization( "WOW! Hot! Realign the pylons to open up the roads."
                                , new Vector3(-7f, 0f, 1.5f)
                                , prefabStringPylon
                                , positionStepPylon
                                , true
                                );
        steps[6].Initialization("There are many construction yards in my districs. But that won't stop us."
                                , new Vector3(12f, 0f, 5f)
                                );
        // This ramp step and the text step before it share the anchor (12, 0, 5). Its last vector
        // holds -90 in y.
        steps[7].Initialization( "To overcome the cars place a kicker in front of them"
                                , new Vector3(12f, 0f, 5f)
                                , "x_jump_dumpsterrampblue" 
                                , new Vector3 (10f, 0f, 2f)
                                , new Vector3(0f, -90f, 0f)
                                );
        // The closing two steps share the anchor (-14.5, 0, 6), the same x as the truck step.
        steps[8].Initialization ( "Awesome, great job! We are ready for fullspeed!"
                                 , new Vector3(-14.5f, 0f, 6f)
                                 );
        steps[9].Initialization ( "Press PLAY to start driving and arrive at the dinner to SHARE your game!"
                                , new Vector3(-14.5f, 0f, 6f)
                                );
	}

}
