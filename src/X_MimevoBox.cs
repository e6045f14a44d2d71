/*
 * X_Asset subclass with empty InitializationChild and UpdateChild overrides. Its OnDead runs the
 * base handling and then calls Kill.
 */
using UnityEngine;

public class X_MimevoBox : X_Asset {

        //******************************************************************
        protected override void InitializationChild ()
        {

        }

        //******************************************************************
        protected override void UpdateChild ()
        {

        }

        public override void OnDead ()
        {
                base.OnDead ();

                Kill ();
        }
}
