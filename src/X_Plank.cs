/*
 * Character asset whose initialization and per-frame hooks do nothing.
 */
using UnityEngine;

public class X_Plank : X_CharacterAsset
{

	#region initialization

	protected override void InitializationChild ()
	{
	}

	#endregion

	protected override void UpdateChild ()
	{
	}
}
