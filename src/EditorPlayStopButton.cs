/*
 * Ends a play run: it returns the GUI to the active editor sub-state and restores the scene from
 * the last snapshot in the save controller's list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class EditorPlayStopButton : TalnovoButton
{
	#region Initializaiton

	#endregion

	#region Collection

    public override void OnClick()
    {
        base.OnClick();
        
        game.gui.ChangeSubState(GuiSubState.editorActive);

        RestoreSnapshot();
    }

    private void RestoreSnapshot()
    {
        List<SaveGame> snapShots = game.saveGameController.GetSnapshots();

        // The clamp matters only for an empty list. For example, 3 snapshots give index 2, the
        // last one; with none, saveGame stays null and nothing is restored.
        int index = Mathf.Clamp(snapShots.Count - 1, 0, snapShots.Count - 1);

        SaveGame saveGame = null;

        if (snapShots.Count > 0)
        {
            saveGame = snapShots[index];
        }

        if (saveGame != null)
        {
            game.saveGameController.SetSnapshot(saveGame);
            
            game.sceneController.RestoreSnapshot(saveGame);
        }
    }

	#endregion
}
