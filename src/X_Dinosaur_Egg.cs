/*
 * X_PickupAsset subclass whose InitializationChild and UpdateChild hooks are both empty.
 */
using UnityEngine;

public class X_Dinosaur_Egg : X_PickupAsset
{
	protected override void InitializationChild(){}

	protected override void UpdateChild(){}
}
