/*
 * Share button. A click restores the newest editor snapshot, logs a Google Analytics event, then
 * creates a save game for the current scene. It captures a screenshot with the UI hidden and
 * passes the save game and screenshot id to the web view's ShareGame. ResetLoginFlow clears the
 * extra login, facebookLogin and register callbacks and installs a one-shot user callback that
 * resets the login menu text and then removes itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class ShareSceneButton : TalnovoButton
{
    public AudioSource cameraShutter;
    public Panel hint;

    public override void Initialization(Game game)
    {
        base.Initialization(game);
    }

    public override void OnClick()
    {
        base.OnClick();

        TriggerShare();
    }

    public void TriggerShare()
    {
        game.gui.ChangeSubState(GuiSubState.editorActive);

        // Restore snapshot
        var snapshots = game.saveGameController.GetSnapshots();
        // With 3 snapshots this gives 2. With none, the clamp gives 0, but the count check below
        // keeps it from being used.
        int lastIndex = Mathf.Clamp(snapshots.Count - 1, 0, snapshots.Count - 1);

        SaveGame snapshot = null;
        if (snapshots.Count > 0) {
            snapshot = snapshots[lastIndex];
            snapshots.Remove(snapshot);
        }

        if (snapshot != null) {
            game.saveGameController.SetSnapshot(snapshot);
            game.sceneController.RestoreSnapshot(snapshot);
            Debug.Log("Snapshot restored!");
        }

		EventHitBuilder eventHit = new EventHitBuilder();
		eventHit.SetEventCategory("Share Game")
			.SetEventAction("Share Button Tapped")
			.SetEventLabel(Application.platform.ToString())
			.SetEventValue(10);

		game.googleAnalytics.LogEvent(eventHit);

		Debug.Log ("[Google Analytics] Share Game event sent.");

		SetupShare();
    }



    private void ResetLoginFlow()
    {
        game.gui.login.SetAdditionalLoginCallback(null);
        game.gui.login.facebookLogin.SetAdditionalFacebookLoginCallback(null);
        game.gui.register.SetAdditionalRegisterCallback(null);
        game.gui.ChangeSubState(GuiSubState.editorActive);
        game.gui.guiUser.callback = () =>
        {
            game.gui.login.loginMenu.loginMenuPanels.ResetTitle();
            game.gui.login.loginMenu.loginMenuPanels.messageHolder.message.ResetMessage();
            game.gui.login.loginMenu.loginMenuPanels.messageHolder.Hide();
            game.gui.guiUser.callback = null;
        };
    }

    private void SetupShare() {
        
        if (game.GetCurrentSceneId() == null) {
            // A new GUID is made only when the scene has no id yet, so later shares reuse it.
            game.SetCurrentSceneId(System.Guid.NewGuid().ToString());
        }

        SaveGame saveGame = game.saveGameController.CreateNewSaveGame(game.GetCurrentSceneId());

        game.StartCoroutine(WaitForEndOfFrameRoutine(saveGame));
    }

    IEnumerator WaitForEndOfFrameRoutine(SaveGame saveGame)
    {
        // Disabling the canvas and waiting for the frame end keeps the UI out of the captured
        // screenshot.
        game.gui.canvas.enabled = false;
        cameraShutter.Play();

        yield return new WaitForEndOfFrame();

        string screenshotId = game.saveGameController.TakeScreenshot(saveGame.id);

        game.gui.canvas.enabled = true;

        TalnovoWebView.talnovoWebView.ShareGame(saveGame, screenshotId);
    }
}
