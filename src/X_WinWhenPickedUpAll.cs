/*
 * A pickup power with a pickup distance of 1. After each finished pickup it asks the game
 * mechanics whether other assets with this power remain before a win.
 */
using UnityEngine;

public class X_WinWhenPickedUpAll : X_GetPickedUp {
	
	//called if fruit is picked up
	
	#region eventhandling
	public override void Initialization(Game game, X_Asset asset){
		base.Initialization(game, asset);
		minDistance = 1;
	}
	public override void FinishPickUp(X_Asset picker){
		base.FinishPickUp(picker);
		game.controls.gameMechanics.CheckMoreAssetsWithPowerBeforeWinFail(this, true);
	}
	#endregion

}
