/*
 * Starts loading the chosen pack. Submit sets the pack's slug as the base pack, gives the scene
 * handler a LoadPack task with the pack as JSON and runs it, then hides the menu and stores the
 * index in the static packId. The index must be valid for Game.game.user.packs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour {

	public NewUICanvasGroup loadingOverlay;

	public static int packId = 0;

	public bool IsVisible = true;

	public void Submit(int packId) {
		PersistentSceneData.persistentSceneData.SetBasePack(Game.game.user.packs[packId].slug);
		SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadPack);
		SceneHandler.sceneHandler.SetPackString(JsonUtility.ToJson(Game.game.user.packs[packId]));
		SceneHandler.sceneHandler.CallSceneHandler();
		IsVisible = false;
		this.gameObject.SetActive(false);
		MainMenuController.packId = packId;
		SetActive(false);
	}

	public void SetActive(bool state) {
		IsVisible = state;
		this.gameObject.SetActive(state);
	}
}
