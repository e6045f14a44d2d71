/*
 * Character asset that adds nothing to the X_CharacterAsset base.
 */
using UnityEngine;

public class X_Parrot : X_CharacterAsset
{
}
