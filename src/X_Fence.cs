/*
 * Character asset whose setup and update overrides are empty.
 */
using UnityEngine;

public class X_Fence : X_CharacterAsset {

	public X_Fence () {

	}
	
	protected override void InitializationChild () {

	}
	
	protected override void UpdateChild () {
	
	}
}
