/*
 * Extends OnDead so that the base handling runs before Kill is called.
 */
using UnityEngine;

public class X_Fence_Arch : X_Asset {

        //******************************************************************
        public override void OnDead ()
        {
                base.OnDead ();

                Kill ();
        }
}
