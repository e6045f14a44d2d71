/*
 * Scripts a twenty-step guided sequence for an X_Blueprint by filling the inherited steps array in
 * two passes. The first pass builds a concrete step object at each index from the shared game and
 * this blueprint, and the second configures each one through Initialization. Text steps take a
 * message and a vector, asset steps add an asset id and two more vectors, and multiple-asset steps
 * take parallel id and vector arrays plus a flag. The four slingshot-stack steps take one id and
 * the number 1, reusing the ids placed in steps 9 to 12 in the same order.
 */
using UnityEngine;
public class X_Blueprint_ChristmasClash : X_Blueprint
{
        /// <summary>
        /// HideInInspector keeps this public field out of the Unity Inspector, but code can still
        /// reach it; InitializeSteps does not touch it.
        /// </summary>
        [HideInInspector]
        public X_Asset slingshotSpecific;

        public X_Blueprint_ChristmasClash ()
        {

        }


        public override void InitializeSteps ()
        {
                // Every index from 0 to 19 is assigned below, so the size must grow with any added
                // step. Writing past index 19 throws IndexOutOfRangeException, and a slot that is
                // never assigned stays null.
                steps = new Step [20];

                // Construction runs first so that every slot holds an object before any
                // Initialization call below. Each call goes through a Step reference, so the
                // arguments used at an index must match an Initialization overload declared on
                // Step.
                steps[0] = new StepText (game, this);
                steps[1] = new StepText (game, this);
                steps[2] = new StepText (game, this);
                steps[3] = new StepText (game, this);
                steps[4] = new StepAsset (game, this);
                steps[5] = new StepText (game, this);
                steps[6] = new StepAsset (game, this);
                steps[7] = new StepText (game, this);
                steps[8] = new StepText (game, this);
                steps[9] = new StepMultipleAssets (game, this);
                steps[10] = new StepMultipleAssets (game, this);
                steps[11] = new StepMultipleAssets (game, this);
                steps[12] = new StepMultipleAssets (game, this);
                steps[13] = new StepText (game, this);
                // Four slingshot-stack steps in a row, one for each ornament id, configured at
                // indices 14 to 17 below.
                steps[14] = new StepStackSlingshotChristmasClash (game, this);
                steps[15] = new StepStackSlingshotChristmasClash (game, this);
                steps[16] = new StepStackSlingshotChristmasClash (game, this);
                steps[17] = new StepStackSlingshotChristmasClash (game, this);
                steps[18] = new StepText (game, this);
                steps[19] = new StepText (game, this);



                //******************************************************************

                steps[0].Initialization ("Merry Christmas and welcome to Flakeville! CLICK me.", new Vector3 (0, 0, 0));
                steps[1].Initialization ("My name is Gingy and I am in big trouble! The Y&R Christmas party takes place tonight and I have forgotten to decorate the tree.", new Vector3 (0, 0, 0));
                steps[2].Initialization ("Would you help me with it?", new Vector3 (0, 0, -1));
                steps[3].Initialization ("We need to hurry before the guests come. And I need to make another confession... I haven't gotten a tree yet.", new Vector3 (2.25f, 0, -2));
                // Asset-step arguments are the message, a vector, the asset id, a second vector
                // and a third vector; here the third vector is zero.
                steps[4].Initialization ("Please choose a tree and place it on the according spot.", new Vector3 (2.25f, 0, -2), "x_christmastreegreen", new Vector3 (4.5f, 0, -0.75f), Vector3.zero);
                steps[5].Initialization ("Great! Now you can start decorating.", new Vector3 (2.25f, 0, -2));
                // This is the only step that passes a non-zero third vector, (0, -10, 0), paired
                // with the slingshot asset id.
                steps[6].Initialization ("Use the slingshot to place the ornaments on a free spot!", new Vector3 (-5, 0, -0.5f), "x_slingshotsnow", new Vector3 (-4, 0, -2.25f), new Vector3 (0, -10, 0));
                steps[7].Initialization ("If you miss, the ornaments break, so be careful and use your skills.", new Vector3 (-5, 0, -0.5f));
                steps[8].Initialization ("Let's get started!", new Vector3 (-2.5f, 0, -0.5f));
                // Each multiple-asset step passes one-element id and vector arrays, and every one
                // of steps 9 to 12 passes true as its last argument.
                steps[9].Initialization ("Select a bell and place it on the according spot.", new Vector3 (-1f, 0, -2.25f), new string[] { "x_christmasbell" }, new Vector3 [] {new Vector3 (0.25f, 0, -2.25f)}, true);
                steps[10].Initialization ("On we go with the blue present. I wonder what is in it!", new Vector3 (-1f, 0, -2.25f), new string[] { "x_christmaspresent" }, new Vector3 [] {new Vector3 (1f, 0, -2.25f)}, true);
                steps[11].Initialization ("What would a proper tree decuration be without a candy cane?", new Vector3 (-1f, 0, -2.25f), new string[] { "x_christmassweet" }, new Vector3 [] {new Vector3 (0.5f, 0, -3f)}, true);
                steps[12].Initialization ("Last but not least: A shiny star.", new Vector3 (-1f, 0, -2.25f), new string[] { "x_star" }, new Vector3 [] {new Vector3 (1.25f, 0, -3f)}, true);
                steps[13].Initialization ("Fantastic!!", new Vector3 (-0.75f, 0, -3f));
                // Uses the bell id from step 9, and steps 15 to 17 follow the ids of steps 10 to
                // 12 in order, each with 1 as its last argument.
                steps[14].Initialization ("Put the BELL into the slingshot.", new Vector3 (0, 0, -0.5f), "x_christmasbell", 1);
                steps[15].Initialization ("Put the PRESENT in the slingshot.", new Vector3 (0, 0, -0.5f), "x_christmaspresent", 1);
                steps[16].Initialization ("Put the CANDY in the slingshot.", new Vector3 (0, 0, -0.5f), "x_christmassweet", 1);
                steps[17].Initialization ("Put the STAR in the slingshot.", new Vector3 (0, 0, -0.5f), "x_star", 1);
                steps[18].Initialization ("You are all set to fire!", new Vector3 (0, 0, -3f));
                steps[19].Initialization ("Have fun and see you later tonight!", new Vector3 (-0.25f, 0, 2f));

        }
}
