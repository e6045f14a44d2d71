/*
 * Empty X_CharacterAsset subclass; everything it does is inherited.
 */
using UnityEngine;

public class X_Filu : X_CharacterAsset {

}
