/*
 * Cancels the login or register flow and returns the GUI to the state or sub-state recorded
 * earlier through SetCallingState. A click clears pending extra callbacks, closes both menus at
 * once and then restores the recorded state.
 */
using UnityEngine;
using Facebook.Unity;

public class LoginMenuCancelButton : TalnovoButton {
	// Added this to get rid of hard coded state flipping.
	private GuiSubState callingGuiSubState;
	private GuiState callingGuiState;

	/// <summary>
	/// Omitting the GuiState leaves it empty, which later makes ResetCallingState restore the
	/// sub-state instead.
	/// </summary>
	public LoginMenuCancelButton SetCallingState(GuiSubState callingGuiSubState, GuiState callingGuiState = GuiState.empty) {
		this.callingGuiSubState = callingGuiSubState;
		this.callingGuiState = callingGuiState;
		return this;
	}

	/// <summary>
	/// A recorded GuiState takes priority over the sub-state. Afterwards only the field that was
	/// used is reset to empty.
	/// </summary>
	public LoginMenuCancelButton ResetCallingState() {
		if (callingGuiState == GuiState.empty) {
			game.gui.ChangeSubState(callingGuiSubState, false);
			callingGuiSubState = GuiSubState.empty;
		}
		else {
			game.gui.ChangeState(callingGuiState, false);
			callingGuiState = GuiState.empty;
		}
		return this;
	}

	public override void OnClick() {
		base.OnClick();
		// Clearing these callbacks stops a later login, Facebook login or registration from
		// running follow-up actions set by the cancelled flow.
		game.gui.login.SetAdditionalLoginCallback(null);
		game.gui.login.facebookLogin.SetAdditionalFacebookLoginCallback(null);
		game.gui.register.SetAdditionalRegisterCallback(null);

		game.gui.login.loginMenu.FadeOut(0);
		game.gui.register.registerMenu.FadeOut(0);

		ResetCallingState();
	}
}
