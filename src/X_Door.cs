/*
 * On death, runs the base OnDead handling and then calls Kill on this asset.
 */
using UnityEngine;

public class X_Door : X_Asset {

        //******************************************************************
        public override void OnDead ()
        {
                base.OnDead ();
                Kill ();
        }

}
