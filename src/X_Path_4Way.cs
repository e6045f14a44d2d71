/*
 * Adds no behavior to X_GroundAsset: both child hooks have empty bodies.
 */
using UnityEngine;

public class X_Path_4Way : X_GroundAsset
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
