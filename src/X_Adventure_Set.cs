/*
 * X_Asset subclass whose InitializationChild and UpdateChild hooks are both empty.
 */
using UnityEngine;

public class X_Adventure_Set : X_Asset{
	protected override void InitializationChild(){}

	protected override void UpdateChild(){}
}
