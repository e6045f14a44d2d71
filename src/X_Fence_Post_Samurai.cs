/*
 * Adds no behavior to X_Asset: both child hooks have empty bodies.
 */
using UnityEngine;

public class X_Fence_Post_Samurai : X_Asset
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
