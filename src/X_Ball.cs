/*
 * Overrides the X_Asset initialization and update hooks with empty bodies.
 */
using UnityEngine;

public class X_Ball : X_Asset
{
	protected override void InitializationChild()
	{
		
	}
	
	protected override void UpdateChild()
	{
		
	}
}
