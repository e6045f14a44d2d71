/*
 * X_Asset subclass whose InitializationChild and UpdateChild overrides have empty bodies, so it
 * adds no code of its own.
 */
using UnityEngine;

public class X_Reindeer : X_Asset {

        //******************************************************************
        protected override void InitializationChild ()
        {

        }

        //******************************************************************
        protected override void UpdateChild ()
        {

        }

}
