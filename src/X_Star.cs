/*
 * Holds a FeatherBlast reference, and its initialization and update hooks are empty.
 */
using UnityEngine;

public class X_Star : X_Asset 
{
	public FeatherBlast featherBlast;

	protected override void InitializationChild()
	{
		
	}

	protected override void UpdateChild()
	{
		
	}
}
