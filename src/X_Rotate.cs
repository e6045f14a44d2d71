/*
 * A power that spins its asset about the vertical axis while the GUI is in play mode. Each trigger
 * toggles the spin.
 */
using UnityEngine;

public class X_Rotate : X_Power {

	private bool isRotating = true;


	#region eventhandling
	public override void Initialization(Game game, X_Asset asset){
		base.Initialization(game, asset);
	}

	public override void DoPower(){
		isRotating = !isRotating;
	}
	public override void Loop(){
		base.Loop();
		if(GuiState.play != game.gui.guiState)
			return;
		if(!isRotating)
			return;
		// Turns by a fixed 0.3 degrees per loop, not scaled by frame time.
		asset.transform.Rotate(new Vector3(0, 0.3f, 0));
	}

	#endregion
}
