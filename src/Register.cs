/*
 * Registration form built on PostForm. It picks the post URL by build type and environment, and
 * checks that both password fields match before posting. On a UserData reply it stores the
 * long-term token. If Core accepts that token, it sets the current user and either runs the
 * optional callback or hides the menus. The sign-in link switches back to the login menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Analytics;

public class Register : PostForm {
	public Panel registerMenu;
	public Login login;
	public PostFormInputField passwordField;
	public PostFormInputField repeatPasswordField;
	public Button signInLink;

	public delegate void AdditionalRegisterCallback ();
	public AdditionalRegisterCallback additionalRegisterCallback;

	public override void Initialization (Game game) {
		base.Initialization (game);

		// Later assignments win: a debug build uses the staging address unless the environment is
		// LiveServer, which restores the live one.
		url = "https://service.example/account/register/";
		if (Debug.isDebugBuild) { 
			url = "http://stage.service.example/account/register/";
		}
		if (game.environment == Game.DevelopmentEnvironment.LiveServer) { 
			url = "https://service.example/account/register/";
		}

		signInLink.onClick.AddListener ( delegate {
			registerMenu.FadeOut (0);
			login.ResetForm ();
			login.loginMenu.loginMenuPanels.Show ();
			login.loginMenu.FadeIn (1.0f);
		});
	}

	protected override void SubmitForm () {
		// The button is disabled first so repeated clicks cannot start a second post; the mismatch
		// exit, the failed connection check and the reply handler each turn it back on.
		submitButton.interactable = false;
		Debug.Log ("Submitted");

		if (passwordField.inputField.text != repeatPasswordField.inputField.text) {
			Debug.Log ("Passwords not matching");

			formMessage
				.SetMessage ("Passwords do not match")
				.ShowFormMessage ();

			submitButton.interactable = true;
			return;
		}

		base.SubmitForm ();
	}

	protected override PostForm PostCallback (string response) {
		// The reply is parsed once only to read its type. An error reply is parsed again as
		// TalnovoError. Any other type just re-enables the button.
		UserData serverResponse = JsonUtility.FromJson <UserData> (response);

		if (serverResponse.type == "TalnovoError") {
			TalnovoError serverError = JsonUtility.FromJson <TalnovoError> (response);

			Debug.Log (serverError.message);
			if (formMessage != null) {
				formMessage
					.SetMessage (serverError.message)
					.ShowFormMessage ();
			}

			if (submitButton != null) {
				submitButton.interactable = true;
			}
		} else if (serverResponse.type == "UserData") {
			if (formMessage != null) {
				formMessage.HideMessage ();
			}

			Debug.Log (serverResponse.username);
			// The token is saved before CheckLongTermToken runs, so it stays in PlayerPrefs even
			// when that check fails.
			PlayerPrefs.SetString ("LongTermToken", serverResponse.longTermToken);

			if (Core.CheckLongTermToken (serverResponse.longTermToken)) {
				Debug.Log ("[Registration Controller] Set user data after long term token has been received.");
				game.SetCurrentUser (serverResponse, false);

				// A callback that has been set replaces the default of hiding both menus.
				if (additionalRegisterCallback != null) {
					additionalRegisterCallback ();
				} else {
					registerMenu.Hide ();
					login.loginMenu.FadeOut (0);
				}


				Analytics.CustomEvent ("UserRegistered", new Dictionary<string, object> {
					{ "username", serverResponse.username }
				});
			}
		}

		// This also runs after a successful registration, so the button is usable again even once
		// the menus are hidden.
		submitButton.interactable = true;

		return this;
	}

	public void SetAdditionalRegisterCallback (AdditionalRegisterCallback additionalRegisterCallback) {
		this.additionalRegisterCallback = additionalRegisterCallback;
	}
}
