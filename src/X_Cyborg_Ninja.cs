/*
 * Character asset whose initialization and update hooks are empty and never call base.
 */
using UnityEngine;

public class X_Cyborg_Ninja : X_CharacterAsset {


    protected override void InitializationChild()
    {
    }

    protected override void UpdateChild()
    {
    }
}
