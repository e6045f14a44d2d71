using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

/*
 * Login class is an extension of the PostForm class, so that we have access to the basic methods of the Post class. This class is used for Login-specific and Account creation specific functions.
 * - "url": 				URL to which the form has to be sent. Derives from the superclass.
 * - "loginMenu": 			Reference to DOM-element.
 * - "registerMenu": 		Reference to DOM-element.
 * - "registerLink": 		DOM-element that is a "Link", clicking it opens the register menu.
 * - "resetPasswordLink": 	DOM-element that is a "Link", clicking it opens the website to reset the password.
 * - "facebookLogin":		DOM-element for FacebookLogin.cs.
 * - "additionalLoginCallback":		Delegate that is called when user logs in.
 */
public class Login : PostForm {
	
	public AutoLogin autoLogin; // Reference to MonoBehaviour component.
	public LoginMenu loginMenu; // Reference to login panel DOM-element.
	public Panel registerMenu;
	public Register register;
	public Button registerLink;
	public Button resetPasswordLink;
	public FacebookLogin facebookLogin; // Facebook login
	public AdditionalLoginCallback additionalLoginCallback;

	// Initializes the sub-components and sets the submission URL of the form.
	public override void Initialization(Game game) {
		base.Initialization(game);
		loginMenu.Initialization(game);
		facebookLogin.Initialization(game);
		url = "https://www.game-builder.example/account/authenticate/";
		// Debug builds send credentials to the staging server over plain http.
		if(Debug.isDebugBuild) {
			url = "http://stage.game-builder.example/account/authenticate/";
		}
		
		// Add listener to "registerLink", so it opens up the register-menu
		registerLink.onClick.AddListener(delegate {
			loginMenu.FadeOut(0);
			register.ResetForm();
			registerMenu.FadeIn(1);
		});
		
		// Add listener to "resetPasswordLink", so it opens the website to reset the password.
		resetPasswordLink.onClick.AddListener(delegate {
			string url = "https://www.game-builder.example/account/forgot-password/";
			if(Debug.isDebugBuild) {
				url = "http://stage.game-builder.example/account/forgot-password";
			}
			Application.OpenURL(url);
		});
	}
	
	// When pressing the login-button, show "Logging in.." etc. before actually submitting the form.
	// This also disables the button to prevent panic-clicking on internet connection.
	// After we called the superclass submitForm-function, the button is enabled again.
	protected override void SubmitForm() {
		SetPostFormToServerMessage("Logging in...");
		// Re-enabled only at the end of PostCallback, so a request that never answers leaves the
		// button disabled.
		submitButton.interactable = false;
		base.SubmitForm();
	}
	
	// This function is called by the external Login form! Normally the Login.PostCallback function is called, but that does not work when the form is hosted on the Web-Player.
	public PostForm CallLoginCallback(string response) {
		PostCallback(response);
		return this;
	}

	// When receiving the PostForm response, proceed to translate this response JSON and save session variables in local storage. Then attempt to log in with these session variables by calling the Core.CheckLongTermToken() function.
	// This function shows a PostFormError message when login failes, or hides the login panels when the session is continued or created successfully. 
	protected override PostForm PostCallback(string response) {
		
		// First parse only to read "type". An error response is then parsed a second time as
		// TalnovoError.
		UserData user = JsonUtility.FromJson<UserData>(response);
		if(user.type == "TalnovoError") {
			TalnovoError error = JsonUtility.FromJson<TalnovoError>(response);
			Debug.Log(error.message);
			if(formMessage != null) {
				formMessage.SetMessage(error.message).ShowFormMessage();
				submitButton.interactable = true;
			}
		}
		else if(user.type == "UserData") {
			// The token and user data are saved before the token check, so they stay stored even
			// if the check fails.
			PlayerPrefs.SetString("LongTermToken", user.longTermToken);
			PlayerPrefs.SetString("LocalUserData", JsonUtility.ToJson(user));
			
			if(Core.CheckLongTermToken(user.longTermToken)) {
				Debug.Log("[Login Controller] Set user data based on long term token.");
				game.SetCurrentUser(user, false);
				// When a callback is set, the menus are left as they are and the callback decides
				// what to show.
				if(additionalLoginCallback != null) {
					additionalLoginCallback();
				}
				else {
					registerMenu.Hide();
					registerMenu.Hide();
					loginMenu.FadeOut(0);
				}
				
				
				// The analytics event is sent only after the token check succeeds.
				var attributes = new Dictionary<string,object>() {{"username", user.username}};
				Analytics.CustomEvent("UserManualLogin", attributes );
			}
		}
		
		// Runs for every response type, including unrecognised ones.
		submitButton.interactable = true;
		return this;
	}
	
	public delegate void AdditionalLoginCallback();
	
	/// <summary>
	/// Replaces any earlier callback; passing null restores the default menu hiding.
	/// </summary>
	public void SetAdditionalLoginCallback(AdditionalLoginCallback additionalLoginCallback) {
		this.additionalLoginCallback = additionalLoginCallback;
	}
}
