/*
 * Adds no behavior to X_CharacterAsset: both child hooks have empty bodies.
 */
using UnityEngine;

public class X_Durahan : X_CharacterAsset
{    
    #region METHODS
    protected override void InitializationChild()
    {

    }
    protected override void UpdateChild()
    {

    }
    #endregion
}
