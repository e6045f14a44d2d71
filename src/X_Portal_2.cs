/*
 * Derives from X_Asset; both per-type hooks are overridden with empty bodies.
 */
using UnityEngine;

public class X_Portal_2 : X_Asset {


    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}
