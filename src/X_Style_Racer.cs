/*
 * Its two overrides only call the base initialization and the base Stylize.
 */
using UnityEngine;

public class X_Style_Racer : X_Style
{
    #region METHODS
    protected override void InitializationChild()
    {
        base.InitializationChild();
    }

    protected override void Stylize()
    {
        base.Stylize();
    }
    #endregion
}
