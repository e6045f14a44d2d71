/*
 * Navigation menu that tracks which content panel is current. Initialization initializes every
 * button and then sets startingContentPanel as the current panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class NavMenu : MonoBehaviour {
	private Game game;
	public NavMenuButton[] navMenuButtons;
	private ContentPanel currentContentPanel;
	public ContentPanel startingContentPanel;

	public void Initialization (Game game) {
		this.game = game;
		foreach (NavMenuButton navMenuButton in navMenuButtons) {
			navMenuButton.Initialization (game);
		}
		// Until Initialization runs, GetCurrentContentpanel returns null.
		currentContentPanel = startingContentPanel;
	}

	public ContentPanel GetCurrentContentpanel () {
		return currentContentPanel;
	}

	public void SetCurrentContentpanel (ContentPanel contentPanel) {
		this.currentContentPanel = contentPanel;
	}
}
