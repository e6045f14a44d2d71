using UnityEngine;

/// <summary>
/// Undoes the last editor step. A snapshot is taken before each step, so Undo restores the latest
/// one and drops it; the next Undo goes one step further back.
/// </summary>
public class UndoButton : TalnovoButton
{
	public override void OnClick()
	{
		base.OnClick();

		Undo();
	}

	public void Undo()
	{
		SaveGame snapshot = game.saveGameController.GetLastSnapshot();

		// With no snapshots the scene is left as it is.
		if (snapshot == null)
		{
			return;
		}

		game.saveGameController.GetSnapshots().Remove(snapshot);
		game.saveGameController.SetSnapshot(snapshot);
		game.sceneController.RestoreSnapshot(snapshot);
	}
}
