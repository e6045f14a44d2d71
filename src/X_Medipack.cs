/*
 * X_PickupAsset subclass overriding only UpdateChild, with an empty body.
 */
using UnityEngine;

public class X_Medipack : X_PickupAsset
{
	protected override void UpdateChild(){}
}
