/*
 * The hooks are empty; LateUpdate zeroes keepAnimationModelInPlace's local position each frame,
 * after the Update calls have run.
 */
using UnityEngine;

public class X_Butterfly : X_CharacterAsset
{
	public Transform keepAnimationModelInPlace;

	protected override void InitializationChild()
	{

	}

	protected override void UpdateChild()
	{

	}

	private void LateUpdate()
	{
		keepAnimationModelInPlace.transform.localPosition = Vector3.zero;
	}
}
