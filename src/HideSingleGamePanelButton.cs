/*
 * Closes the single-game panel. It first runs a one-shot callback, then calls ChangeState for the
 * main menu again when already in the main menu state with a playPause substate.
 */
using UnityEngine;

public class HideSingleGamePanelButton : TalnovoButton {
	public delegate void _Callback();
	public _Callback _callback;
	
	public override void OnClick ()
	{
		base.OnClick ();
		
		if(_callback != null)
		{
			_callback();
			// Cleared after one run, so later clicks do not repeat it.
			_callback = null;
		}
		
		if (game.gui.guiState.Equals (GuiState.mainMenu) && game.gui.guiSubState.Equals (GuiSubState.playPause)){
			game.gui.ChangeState (GuiState.mainMenu);
		}

		game.gui.guiScenes.singleGamePanel.Hide();
	}
}
