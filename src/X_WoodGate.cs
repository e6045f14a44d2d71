/*
 * X_CharacterAsset whose OnDead runs the base handling, then calls Kill.
 */
using UnityEngine;

public class X_WoodGate : X_CharacterAsset{
	public override void OnDead()
	{
		base.OnDead();
		Kill();
	}
}
