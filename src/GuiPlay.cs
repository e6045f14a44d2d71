/*
 * Groups the play-mode panels and initializes the in-game GUI, the play stop button, and the
 * victory and failure panels. Substate changes and snapshot restores are passed on to the in-game
 * GUI, which resets or hides the score.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIPlay : Panel
{
	Game 			game;
	
	public GUIIngame guiIngame;
	public PlayVictory guiVictory;
	public PlayFailure guiFailure;

	public Panel playPlay;
	public PlayPlayStopButton playPlayStopButton;

	/* ******************************	INITIALIZATION 	****************************** */
	public void Initialization(Game game)
	{
		this.game = game;
		guiIngame.Initialization(game);

		//button
		playPlayStopButton.Initialization(game);
		
		//display score elements, can happen in both modes
		guiVictory.Initialization(game);
		guiFailure.Initialization(game);
	}

	/* ******************************	EVENTS 	****************************** */
	public void OnStateChange()
	{
	}
	public void OnSubstateChange()
	{
		guiIngame.OnSubstateChange();
	}
	
	/* ******************************	SNAPSHOTS 	****************************** */
	public void OnRestoreSnapshot()
    {
        guiIngame.OnRestoreSnapshot();
    }
}
