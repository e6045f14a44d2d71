/*
 * X_Style subclass whose two overrides, InitializationChild and Stylize, only call the base
 * versions.
 */
using UnityEngine;
using UnityEngine.UI;
public class X_Style_Spooky : X_Style
{
    protected override void InitializationChild()
    {
        base.InitializationChild();
    }

    protected override void Stylize()
    {
        base.Stylize();
    }

}
