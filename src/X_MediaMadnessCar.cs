/*
 * X_VehicleAsset subclass whose InitializationChild and UpdateChild hooks are both empty.
 */
using UnityEngine;

public class X_MediaMadnessCar : X_VehicleAsset{
	protected override void InitializationChild(){}

	protected override void UpdateChild(){}
}
