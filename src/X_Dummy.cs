/*
 * Asset that caches its first child renderer and, each frame, shows it in every gui state except
 * play.
 */
using UnityEngine;

public class X_Dummy : X_Asset {

	Renderer renderer;

	protected override void InitializationChild () {
		renderer = GetComponentInChildren<Renderer>();
	}

	protected override void UpdateChild () {
		renderer.enabled = game.gui.guiState != GuiState.play;
	}
	
}
