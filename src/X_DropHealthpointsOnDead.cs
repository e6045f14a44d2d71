/*
 * Holds a healthpoints prefab and overrides OnDead with an empty method.
 */
using UnityEngine;

public class X_DropHealthpointsOnDead : X_Power {
	
	public X_Goodie healthPointsPrefab;
	
	public override void Initialization (Game game, X_Asset _asset) {
		base.Initialization (game, _asset);
	}
	
	public override void OnDead () {
	}
}
