/*
 * X_PickupAsset subclass whose InitializationChild and UpdateChild overrides have empty bodies, so
 * it adds no code of its own.
 */
using UnityEngine;

public class X_ChristmasSweet : X_PickupAsset {

        //******************************************************************
        protected override void InitializationChild ()
        {

        }

        //******************************************************************
        protected override void UpdateChild ()
        {

        }

}
