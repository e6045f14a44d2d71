/*
 * Overrides the X_CharacterAsset initialization and update hooks with empty bodies.
 */
using UnityEngine;

public class X_Rock_1 : X_CharacterAsset
{
	protected override void InitializationChild()
	{
		
	}

	protected override void UpdateChild()
	{
		
	}
}
