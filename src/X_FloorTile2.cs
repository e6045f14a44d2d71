/*
 * X_GroundAsset subclass whose InitializationChild and UpdateChild overrides have empty bodies, so
 * it adds no code of its own.
 */
using UnityEngine;

public class X_FloorTile2 : X_GroundAsset {

        //******************************************************************
        protected override void InitializationChild ()
        {

        }

        //******************************************************************
        protected override void UpdateChild ()
        {

        }

}
