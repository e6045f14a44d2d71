/*
 * Login-menu panel that remembers its original title, so SetTitle can override the title and
 * ResetTitle can restore it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginMenuPanels : Panel {
	private Game game;
	public MessageHolder messageHolder;
	public Text title;
	private string defaultTitle;
	public LoginMenuCancelButton loginMenuCancelButton;

	public void Initialization(Game game) {
		this.game = game;
		// The default is captured here, so calling ResetTitle before Initialization sets the title
		// text to null.
		defaultTitle = title.text;
		loginMenuCancelButton.Initialization(game);
	}

	public LoginMenuPanels SetTitle(string title) {
		this.title.text = title;
		return this;
	}

	public LoginMenuPanels ResetTitle() {
		title.text = defaultTitle;
		return this;
	}
}
