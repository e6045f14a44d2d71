/*
 * Scripts a nine-step guided sequence for an X_Blueprint. InitializeSteps fills the inherited
 * steps array with step objects built from the shared game and this blueprint, then configures
 * each one through Initialization. Seven of the steps carry only a message and a vector. Steps 4
 * and 5 are asset steps that also name an asset id and two more vectors.
 */
using UnityEngine;

public class X_Blueprint_DungeonDanger : X_Blueprint {

        public X_Blueprint_DungeonDanger ()
        {

        }


        public override void InitializeSteps ()
        {
                // Every index from 0 to 8 is assigned below, so an added step needs a larger size
                // here or its assignment throws IndexOutOfRangeException.
                steps = new Step [9];

                steps[0] = new StepText (game, this);
                steps[1] = new StepText (game, this);
                steps[2] = new StepText (game, this);
                steps[3] = new StepText (game, this);
                steps[4] = new StepAsset (game, this);
                steps[5] = new StepAsset (game, this);
                steps[6] = new StepText (game, this);
                steps[7] = new StepText (game, this);
                steps[8] = new StepText (game, this);




                //******************************************************************

                steps[0].Initialization ("Hi! My name is Sir Thomas! Unfortunately I got locked into this cellar. Can you help me to escape?", Vector3.zero);
                steps[1].Initialization ("We can choose between two ways to get out of here. Either we destroy this fence behind me with our attacks or we escape over this walls.", Vector3.zero);
                steps[2].Initialization ("These empty catacombs over here are no good sign...We should be careful and don't break the fence.", new Vector3 (-2.5f, 0, -0.5f));
                steps[3].Initialization ("Maybe it's better if we first try to jump on the walls to get an overview. Although this wooden construct looks a bit unstable we can jump on it.", new Vector3 (3.5f, 0, 0.5f));
                // The shelf step and the crate step after it both pass a zero third vector. The
                // crate step's second vector, (4, 0, 0), equals the first vector passed here.
                steps[4].Initialization ("Let's place a shelf here on the ground.", new Vector3 (4.0f, 0, 0), "x_shelves_1", new Vector3 (6.0f, 0, 0), Vector3.zero);
                steps[5].Initialization ("Very good! Now we only need another crate to get out of here. Place one here.", new Vector3 (2.5f, 0, 0), "x_crate", new Vector3 (4.0f, 0, 0), Vector3.zero);
                steps[6].Initialization ("Nice! Now jump on to the walls! To get out of this dungeon we have to find the key. Some hidden treasures to open in this dungeon would be nice, but they are surely protected by enemies or even worse....traps", new Vector3 (2.5f, 0, 0));
                steps[7].Initialization ("There is already a dungeon ahead of us, but you can extend it or build a new one!", new Vector3 (2.5f, 0, 0));
                steps[8].Initialization ("Ok, let's go!", new Vector3 (2.5f, 0, 0));




        }


}
