/*
 * Opens the login menu by switching the GUI to the user state and then fading in the login menu
 * and its panels.
 */
using UnityEngine;

public class LoginButton : TalnovoButton {
	public override void OnClick() {
		base.OnClick();
		game.gui.ChangeState(GuiState.user, false);
		game.gui.login.loginMenu.FadeIn();
		game.gui.login.loginMenu.loginMenuPanels.FadeIn();
	}
}
