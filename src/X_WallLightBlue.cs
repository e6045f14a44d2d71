/*
 * Asset subclass whose initialization and per-frame hooks do nothing.
 */
using UnityEngine;

public class X_WallLightBlue : X_Asset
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
