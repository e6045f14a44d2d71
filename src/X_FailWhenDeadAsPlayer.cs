/*
 * Calls failure on death only when its asset is the current player.
 */
using UnityEngine;

public class X_FailWhenDeadAsPlayer : X_FailWhenDead {
	
	public override void OnDead () {
		if (asset == game.assets.currentPlayerAsset) {
			game.gui.CallFailure();
		}
	}
}
