/*
 * Character asset with empty initialization and per-frame hooks.
 */
using UnityEngine;

public class X_DesertRock : X_CharacterAsset {

	public X_DesertRock () {
			
	}
		
	protected override void InitializationChild () {
		
	}
		
	protected override void UpdateChild () {
		
	}
}
