/*
 * Finishes main-menu navigation after the scene load. It clears the current pack, finds the first
 * header switch whose tag equals the given tag and calls its SwitchToPanel. If no tag matches,
 * nothing happens.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuSceneLoader : SceneLoader {
	public void LoadMainMenu (string mainMenuPanelTag) {
		game.GetPackSceneLoader().currentLoadedPack = string.Empty;
		MainMenuPanelSwitch panelToLoad = null;
		foreach (MainMenuPanelSwitch mainMenuPanelSwitch in game.gui.mainMenuHeader.mainMenuPanelSwitches) {
			if (mainMenuPanelSwitch.gameObject.tag == mainMenuPanelTag) {
				panelToLoad = mainMenuPanelSwitch;
				break;
			}
		}
		if (panelToLoad != null) {
			panelToLoad.SwitchToPanel ();
		}
	}
}
