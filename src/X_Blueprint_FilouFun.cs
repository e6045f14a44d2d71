/*
 * Scripts a nine-step guided sequence for an X_Blueprint and makes AmbassadorStartPosition report
 * the origin. InitializeSteps fills the inherited steps array with objects built from the shared
 * game and this blueprint, then configures each one through Initialization. Steps 2 to 4 are asset
 * steps that name an id and two extra vectors, and the others take only a message and a vector.
 */
using UnityEngine;

public class X_Blueprint_FilouFun : X_Blueprint {

        public X_Blueprint_FilouFun ()
        {

        }

     

        /// <summary>
        /// Always returns (0, 0, 0), replacing whatever the base class would supply for this
        /// blueprint.
        /// </summary>
        public override Vector3 AmbassadorStartPosition ()
        {
                return new Vector3 (0, 0, 0);
        }

        public override void InitializeSteps ()
        {
                // Nine slots, indices 0 to 8, all assigned below; adding a step needs a larger
                // array.
                steps = new Step [9];

                steps[0] = new StepText (game, this);
                steps[1] = new StepText (game, this);
                steps[2] = new StepAsset (game, this);
                steps[3] = new StepAsset (game, this);
                steps[4] = new StepAsset (game, this);
                steps[5] = new StepText (game, this);
                steps[6] = new StepText (game, this);
                steps[7] = new StepText (game, this);
                steps[8] = new StepText (game, this);


                //******************************************************************

                steps[0].Initialization ("Hi there! My name is Tiago! Good to see you!", new Vector3 (0, 0, 0));
                steps[1].Initialization ("Panda has stolen my candy, probably he is outside!", new Vector3 (0, 0, 0));
                // All three asset steps pass Vector3.zero as their third vector.
                steps[2].Initialization ("But first, let's build us a seat! Drag the blue seat next to me to the left", new Vector3 (-1, 0, -1), "x_seat", new Vector3 (-3, 0, -1.5f), Vector3.zero);
                steps[3].Initialization ("I miss my bed here, so can you build one for me?", new Vector3 (1, 0, 1f), "x_singlebed", new Vector3 (3.6f, 0, 1.6f), Vector3.zero);
                steps[4].Initialization ("Thank you. Where is my cat, her name is Lilly?", new Vector3 (0, 0, 0), "x_lilly", new Vector3 (1, 0, -1.5f), Vector3.zero);
                steps[5].Initialization ("Oh here she is, thank you! Isn't she cute?", new Vector3 (0, 0, 0));
                steps[6].Initialization ("I hope you will build another house with even more candys and monsters!", new Vector3 (0, 0, 0));
                steps[7].Initialization ("So let's get that candy from the panda!", new Vector3 (0, 0, 0));
                steps[8].Initialization ("So let's get that candy from the panda!", new Vector3 (0, 0, 0));









        }
}
