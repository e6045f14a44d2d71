/*
 * Button that brings up its own main-menu panel. Away from the main menu, it asks SceneHandler to
 * load the main menu and passes this object's tag, which MainMenuSceneLoader matches to call
 * SwitchToPanel. On the main menu it switches directly: it unloads the previous panel, shows this
 * one and moves the shared index marker under the button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainMenuPanelSwitch : TalnovoButton {
	private MainMenuPanels mainMenuPanels;
	public MainMenuPanel panel;
	private IEnumerator indexPositioningRoutine;

	public void Initialization (Game game, MainMenuPanels mainMenuPanels) {
		base.Initialization (game);
		this.mainMenuPanels = mainMenuPanels;
		// Back-link so the panel can reach the switch that owns it.
		panel.panelSwitch = this;
	}

	public override void OnClick () {
		base.OnClick ();
		if (game.gui.guiState != GuiState.mainMenu) {
			SceneHandler.sceneHandler.SetTask (SceneHandler.Task.LoadMainMenu);
			// After the scene load the tag is the only link back to this switch, and with
			// duplicate tags the first matching switch wins.
			SceneHandler.sceneHandler.SetMainMenuPanelTag (gameObject.tag);
            SceneHandler.sceneHandler.CallSceneHandler();
		} else {
			SwitchToPanel();
		}
	}

	/// <summary>
	/// Clicking the active panel's switch again returns right after Destylize, before anything is
	/// unloaded.
	/// </summary>
	public void SwitchToPanel () {
		game.scene.Destylize ();

		// If already on the main menu and this button is the same as the last, then do nothing.
		if (game.gui.guiState == GuiState.mainMenu && mainMenuPanels.activePanel != null && mainMenuPanels.activePanel == panel) {
			return;
		}

		if (game.gui.guiState != GuiState.mainMenu) {
			game.gui.ChangeState(GuiState.mainMenu, false);
		}
		game.assets.RemoveAllAssets (false);

		// StopStartPackSceneRoutine is called once per pack scene button, so it is not called at
		// all when the packs panel has no buttons.
		foreach (SceneButton sceneButton in game.gui.guiScenes.packs.sceneButtons)
		{
			game.GetPackSceneLoader().StopStartPackSceneRoutine();
		} 
		game.sceneController.StopLoadRequiredBundles();
		game.assets.talnovoAssetBundles.UnloadLoadedItems().ClearLoadedItems();

		// The old panel is hidden and unloaded before the new one loads, so its buttons and
		// textures are freed first.
		if (mainMenuPanels.activePanel != null) {
			mainMenuPanels.activePanel.Hide ();
			mainMenuPanels.activePanel.UnloadPanel ();
		}

		game.gui.guiScenes.singleGamePanel.UnsetPostId().Hide();

		panel.Show ();
		panel.LoadPanel ();

		mainMenuPanels.activePanel = panel;

		// Stopping the previous routine keeps two routines from moving the index at the same time
		// after quick clicks.
		if (indexPositioningRoutine != null) {
			game.StopCoroutine(indexPositioningRoutine);
		}
		indexPositioningRoutine = IndexPositioningRoutine();
		game.StartCoroutine(indexPositioningRoutine);
		mainMenuPanels.index.gameObject.SetActive (true);
	}

	/// <summary>
	/// Waits until this button is active and then until the end of the frame, so the index takes
	/// the button's laid-out x position. The y and z positions stay unchanged.
	/// </summary>
	private IEnumerator IndexPositioningRoutine () {
		while (!gameObject.activeInHierarchy) {
			yield return null;
		}

		yield return new WaitForEndOfFrame();
		mainMenuPanels.index.position = new Vector3(transform.position.x, mainMenuPanels.index.position.y, mainMenuPanels.index.position.z);
	}
}
