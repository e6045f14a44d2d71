using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/*
 * Panel with buttons including a LOGIN button, non-logged-in button, "switch user" button, reset password-button, create account-button and a SUCCESS button that is only visible when successfully logged in.
 * These buttons are closely related to the Login class.
 */
public class LoginMenu : Panel {

	private Game game;
	
	public LoginMenuPanels loginMenuPanels;
	
	/// <summary>
	/// Must be called before the panels are used; it passes the game reference down to them.
	/// </summary>
	public void Initialization(Game game) {
		this.game = game;
		loginMenuPanels.Initialization(game);
	}
}
