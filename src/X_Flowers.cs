/*
 * Ground asset whose initialization and update hooks are empty and skip base.
 */
using UnityEngine;

public class X_Flowers : X_GroundAsset {


    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}
