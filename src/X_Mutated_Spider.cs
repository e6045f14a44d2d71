/*
 * X_CharacterAsset subclass whose InitializationChild and UpdateChild overrides have empty bodies,
 * so it adds no code of its own.
 */
using UnityEngine;

public class X_Mutated_Spider : X_CharacterAsset {

        //******************************************************************
        protected override void InitializationChild ()
        {

        }

        //******************************************************************
        protected override void UpdateChild ()
        {

        }
}
