/*
 * Subclass of X_CharacterAsset that adds and overrides nothing at all.
 */
using UnityEngine;

public class X_Dino_Parasaurolophus : X_CharacterAsset
{

}
