/*
 * Overrides the X_CharacterAsset initialization and update hooks with empty bodies.
 */
using UnityEngine;

public class X_Signpost : X_CharacterAsset
{
	protected override void InitializationChild()
	{
	}

	protected override void UpdateChild()
	{
		
	}
}
