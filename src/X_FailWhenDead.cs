/*
 * Dying power whose OnDead calls failure.
 */
using UnityEngine;

public class X_FailWhenDead : X_Die {
	
	public override void OnDead () {
		game.gui.CallFailure();
	}
}
