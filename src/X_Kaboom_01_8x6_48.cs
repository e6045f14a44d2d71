/*
 * X_Asset subclass that overrides InitializationChild and UpdateChild with empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;
public class X_Kaboom_01_8x6_48 : X_Asset
{
    protected override void InitializationChild()
    {
        
	}
	
	protected override void UpdateChild()
    {

    }



}
