/*
 * Turns the level into a timed defence. Setup adds 60 seconds to the in-game timer and removal
 * takes them back. Play sub-states start the timer, and editor-active or pause stop it. When the
 * timer drops below zero, the result is failure for a player whose character is in the Evil
 * fraction, and victory otherwise.
 */
using UnityEngine;

public class X_WinWhenDefended : X_Die {

	public float defendDuration;
	private float defendTimer;

	#region eventhandling
	public override void Initialization(Game game, X_Asset asset){
		base.Initialization(game, asset);
		game.gui.guiPlay.guiIngame.ingameTimer.SetTimerDuration(60, true);
	}
	public override void OnDead(){
		// Death outside play or editor play is ignored.
		if(GuiSubState.playPlay == game.gui.guiSubState || GuiSubState.editorPlay == game.gui.guiSubState){
		
			bool failure = false;
			if(game.assets.currentPlayerAsset.characterAsset && game.assets.currentPlayerAsset.characterAsset.fraction ==  X_CharacterAsset.Fraction.Evil){
				//OK
				failure = true;
			}
			// The game mechanics check the other assets carrying this power. The failure flag is
			// true only for an Evil player.
			game.controls.gameMechanics.CheckMoreAssetsWithPowerBeforeWinFail(this, failure);
		}
	}
	public override void OnSubStateChangeSpecific(GuiSubState subState){
		if(GuiSubState.editorPlay == subState || GuiSubState.playPlay == subState){
			game.gui.guiPlay.guiIngame.ingameTimer.StartTimer();
		}
		if(GuiSubState.editorActive == subState || GuiSubState.playPause == subState){
			game.gui.guiPlay.guiIngame.ingameTimer.StopTimer();
		}
	}


	public void Update(){
		// Checked every frame. The result is decided only by the timer, not by whether this asset
		// is alive.
		if(game.gui.guiPlay.guiIngame.ingameTimer.timer < 0){
			game.gui.guiPlay.guiIngame.ingameTimer.StopTimer();
			bool failure = false;
			if(game.assets.currentPlayerAsset.characterAsset && game.assets.currentPlayerAsset.characterAsset.fraction ==  X_CharacterAsset.Fraction.Evil){
				//OK
				game.gui.CallFailure(string.Empty);
			}else{
				game.gui.CallVictory(string.Empty);
			}
		}
	}
	public override void OnRemove(){
		base.OnRemove();
		game.gui.guiPlay.guiIngame.ingameTimer.SetTimerDuration(-60, true);
	}
	#endregion
}
