/*
 * X_Asset subclass that overrides InitializationChild and UpdateChild with empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;
public class X_ShackHigh : X_Asset
{
    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}
