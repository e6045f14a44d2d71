/*
 * Adds no members; all behaviour is inherited from X_CharacterAsset.
 */
using UnityEngine;

public class X_Shooting_Turret : X_CharacterAsset {
}
