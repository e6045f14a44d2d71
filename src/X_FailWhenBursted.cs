/*
 * After the base burst, starts the gui's CallFailureDelay coroutine by name with argument 1, but
 * only in play substates.
 */
using UnityEngine;

public class X_FailWhenBursted : X_Burst {
	
	public override void Initialization (Game game, X_Asset asset) {
		base.Initialization (game, asset);
	}
	
	public override void DoPower() {
		base.DoPower();
		if (game.gui.guiSubState == GuiSubState.playPlay || game.gui.guiSubState == GuiSubState.editorPlay) {
			game.gui.StartCoroutine("CallFailureDelay", 1f);
		}
	}
}
