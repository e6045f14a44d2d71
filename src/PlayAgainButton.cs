/*
 * Restarts a level after victory or failure by restoring the latest snapshot and returning to play
 * mode or to editor play. Restarts in play mode also send an analytics event, and when a web view
 * exists it is asked to run a registerPlay script call.
 */
using UnityEngine;

public class PlayAgainButton : TalnovoButton {
	public override void OnClick () {
		base.OnClick ();
        if(TalnovoWebView.talnovoWebView)
        {
            // Runs on every click, before and regardless of the sub-state checks.
            TalnovoWebView.talnovoWebView.webview.EvaluatingJavaScript("Talnovo.app.openGameController.registerPlay()");
        }
		if (game.gui.guiSubState == GuiSubState.playVictory || game.gui.guiSubState == GuiSubState.playFailure) {
			RestoreSnapshot ();
			game.gui.ChangeSubState (GuiSubState.playPlay);

			EventHitBuilder eventHitBuilder = new EventHitBuilder ();
			// The event label carries the current platform name, while restarts from the editor
			// send no event.
			eventHitBuilder.SetEventCategory ("PlayAgain").SetEventAction ("PlayAgain Button Tapped").SetEventLabel (Application.platform.ToString ()).SetEventValue (1);
			game.googleAnalytics.LogEvent (eventHitBuilder);
			Debug.Log ("[Google Analytics] PlayAgain event sent.");
		} else if (game.gui.guiSubState == GuiSubState.editorVictory || game.gui.guiSubState == GuiSubState.editorFailure) {
			RestoreSnapshot ();
			game.gui.ChangeSubState (GuiSubState.editorPlay);
		}
	}

	/// <summary>
	/// Restores the last snapshot in the list. The clamp keeps the index non-negative: 3 snapshots
	/// give index 2 and an empty list gives 0, but then the Count check skips the lookup and
	/// nothing is restored.
	/// </summary>
	private void RestoreSnapshot () {
		System.Collections.Generic.List<SaveGame> snapshots = game.saveGameController.GetSnapshots ();
		int lastSnapshotIndex = Mathf.Clamp (snapshots.Count - 1, 0, snapshots.Count - 1);
		SaveGame restorableSnapshot = null;
		if (snapshots.Count > 0) {
			restorableSnapshot = snapshots [lastSnapshotIndex];
		} 
		if (restorableSnapshot != null) {
			game.saveGameController.SetSnapshot (restorableSnapshot);
			game.sceneController.RestoreSnapshot (restorableSnapshot);
		}
	}
}
