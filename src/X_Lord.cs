/*
 * X_CharacterAsset subclass overriding InitializationChild and UpdateChild with empty bodies.
 */
using UnityEngine;

public class X_Lord : X_CharacterAsset{
	protected override void InitializationChild(){}

	protected override void UpdateChild(){}
}
