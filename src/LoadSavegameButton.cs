/*
 * Savegame entry that loads its save on click and offers deletion on long click; neither does
 * anything while isAbleToClick is false. Loading starts only after the fader finishes fading in
 * and hands the serialized save to SceneHandler.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LoadSavegameButton : StartSceneButton {

	public IEnumerator loadScreenshotRoutine;
    public Text dateLabel;

	public override void OnClick() {
		if (!isAbleToClick) {
			return;
		}
		
		base.OnClick();
		// Inside the fader callback, the task and savegame JSON are set before CallSceneHandler
		// runs.
		game.gui.fader.FadeIn( () => {
            SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadSavegame);
            SceneHandler.sceneHandler.SetSavegameString(JsonUtility.ToJson(saveGame));
            SceneHandler.sceneHandler.CallSceneHandler();
		});
	}

	public override void OnLongClick() {
		if (!isAbleToClick) {
			return;
		}
		
		base.OnLongClick();
		// The listener is added before the alert is shown. On confirm it resets the confirm
		// button, hides the alert, deletes the save and removes this button from the savegame
		// list.
		game.gui.alertOverlay.confirmButton.onClick.AddListener(() => {
			game.gui.alertOverlay.ResetConfirmButton().FadeOut(0.0f);
			game.saveGameController.DeleteSaveGame(saveGame);
			game.gui.guiScenes.savegames.RemoveLoadSceneButton(this);
		});
		game.gui.alertOverlay
			.SetCallingButton(button)
			.SetTitle("Attention!")
			.SetMessage("Do you really want to delete this scene? This can't be undone!")
            .FadeIn(1.0f);
	}

	public override void OnDrag(PointerEventData pointerEventData) {
		base.OnDrag(pointerEventData);
	}

	public override void OnEndDrag(PointerEventData pointerEventData) {
		base.OnEndDrag(pointerEventData);
	}

	public void OnDestroy() {
		if ((loadScreenshotRoutine != null) &&
		   (game != null)) {
			// Stops the screenshot routine through game when this button is destroyed.
			game.StopCoroutine(loadScreenshotRoutine);
		}
	}
}
