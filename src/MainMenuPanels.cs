/*
 * Holds the panel switches, the active panel and the index marker, and shows the marker only in
 * the main-menu state. Initialization passes this object to each switch, so the switches can
 * update activePanel and move the index.
 */
using UnityEngine;

public class MainMenuPanels : Panel {
	private Game game;
	public MainMenuPanelSwitch[] mainMenuPanelSwitches;
	public MainMenuPanel activePanel;
	public RectTransform index;
	/// <summary>
	/// Guards OnEnable, which can run before Initialization while game is still null.
	/// </summary>
	private bool isInitialized;

	public void Initialization (Game game) {
		this.game = game;
		foreach(MainMenuPanelSwitch mainMenuPanelSwitch in mainMenuPanelSwitches) {
			mainMenuPanelSwitch.Initialization (game, this);
		}
		isInitialized = true;
	}

	public void UnloadAllPanels () {
		// Unloads only the active panel, so activePanel must be set before this is called.
		activePanel.UnloadPanel ();
	}

	public void OnEnable () {
		if (!isInitialized) return;
		index.gameObject.SetActive (game.gui.guiState == GuiState.mainMenu);
	}
}
