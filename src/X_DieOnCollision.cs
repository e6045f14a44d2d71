/*
 * Dies on any collision with an object outside layer 8 while the GUI is in play state.
 */
using UnityEngine;

public class X_DieOnCollision : X_Die {
	public override void Collide(Collision hit) {
		if (hit.gameObject.layer != 8 && game.gui.guiState == GuiState.play) {
			Die ();
		}
	}
}
