using UnityEngine;

/// <summary>
/// Stops play in the play state and rolls the scene back to the latest snapshot, the twin of
/// EditorPlayStopButton.
/// </summary>
public class PlayPlayStopButton : TalnovoButton
{
	public override void OnClick()
	{
		base.OnClick();

		game.gui.ChangeSubState(GuiSubState.playPause);

		// With no snapshots the scene is left as it is.
		SaveGame saveGame = game.saveGameController.GetLastSnapshot();
		if (saveGame != null)
		{
			game.saveGameController.SetSnapshot(saveGame);
			game.sceneController.RestoreSnapshot(saveGame);
		}
	}
}
