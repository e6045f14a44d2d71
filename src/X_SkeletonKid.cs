/*
 * X_CharacterAsset subclass that overrides InitializationChild and UpdateChild with empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;
public class X_SkeletonKid : X_CharacterAsset
{

    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }

}
