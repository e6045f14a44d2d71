/*
 * Subclass of X_CharacterAsset that declares no members of its own.
 */
using UnityEngine;

public class X_CharacterSecretary : X_CharacterAsset
{

}
