/*
 * X_Asset subclass that overrides InitializationChild and UpdateChild with empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;
public class X_Puff_03_8x5_40 : X_Asset
{
    protected override void InitializationChild()
    {
        
	}
	
	protected override void UpdateChild()
    {

    }



}
