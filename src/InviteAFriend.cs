/*
 * Sends a friend invite for one scene post. Initialization picks the endpoint, wires email
 * autocomplete to user search, and installs the submit handler. On submit, the handler needs a
 * scene id set through SetScene. If the user is logged in, it starts SendInviteRequestRoutine at
 * once. Otherwise it opens the login menu and registers one-shot login, Facebook and register
 * callbacks that undo that setup and then send. Reset sets scenePostId back to -1, so SetScene
 * must run again before each new invite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InviteAFriend : Panel
{
	private Game game;
	public PostFormInputField friendEmailField;
	public List<PostFormInputField> friendEmailFields = new List<PostFormInputField>();
	public PostFormInputField friendMessageField;
	public TalnovoButton submitButton;
	/// <summary>
	/// -1 means no scene is set; submit treats it as an error, and Reset restores it.
	/// </summary>
	private int scenePostId = -1;
	private string url;
	private string sceneData;
	public InviteAFriendPanel inviteAFriendPanel;
	public ConfirmationPanel confirmationPanel;
	public SelectInputFieldButton friendEmailFieldSelectButton;
	public SelectInputFieldButton friendMessageFieldSelectButton;
	public AutoCompleteList friendEmailAutoCompleteList;
	/// <summary>
	/// Handle to the running search, kept so a newer search can stop the older one.
	/// </summary>
	private IEnumerator emailFieldAutocompleteRoutine;
	private GuiState callingState = GuiState.empty;
	/// <summary>
	/// Saved when login is required; ResetLoginFlow and a successful send return the GUI to
	/// callingSubState.
	/// </summary>
	private GuiSubState callingSubState = GuiSubState.empty;

	public void Initialization(Game game)
	{
		this.game = game;

		url = "https://talnovo.example/api/invite-a-friend/";
		// Debug builds post to the staging endpoint instead.
		if (Debug.isDebugBuild)
			url = "http://stage.talnovo.example/api/invite-a-friend/";

		submitButton.Initialization(game);
		friendEmailFieldSelectButton.Initialization(game);
		friendMessageFieldSelectButton.Initialization(game);

		friendEmailAutoCompleteList.Initialization(game, friendEmailField.inputField, delegate ()
		{
			// A search starts only while the email field has focus, and any earlier search is
			// stopped first, so only results for the latest text fill the list.
			if (friendEmailField.inputField.isFocused)
			{
				if (emailFieldAutocompleteRoutine != null)
					game.StopCoroutine(emailFieldAutocompleteRoutine);

				emailFieldAutocompleteRoutine = EmailFieldAutocompleteRoutine(friendEmailField.inputField.text);

				game.StartCoroutine(emailFieldAutocompleteRoutine);
			}
		});

		submitButton.button.onClick.AddListener(delegate ()
		{
			// Disabled to block repeat submits; the login branch, a failed connection check, a
			// request error and Reset all enable it again.
			submitButton.button.interactable = false;

			// With no scene set, the panel resets, hides and shows an alert instead of sending.
			if (scenePostId == -1)
			{
				Reset();

				Hide();

				game.gui.alertOverlay.Reset().SetupForNotification().SetTitle("There was an error!").SetMessage("Please try again.").FadeIn(1.0f);

				return;
			}

			if (!game.IsUserLoggedIn())
			{
				callingState = game.gui.guiState;

				callingSubState = game.gui.guiSubState;

				game.gui.login.loginMenu.loginMenuPanels.loginMenuCancelButton.SetCallingState(game.gui.GetSubState(), GuiState.empty);

				game.gui.login.loginMenu.loginMenuPanels.SetTitle("Challenge your Friends");

				game.gui.login.loginMenu.loginMenuPanels.messageHolder.message.SetMessage("Create an account so that your friends know who challenged them.");

				game.gui.login.loginMenu.loginMenuPanels.messageHolder.Show();

				// The three callbacks below act the same: undo the login setup, hide the menu and
				// send. They read scenePostId when they run, not when the button was pressed.
				game.gui.login.SetAdditionalLoginCallback(delegate
				{
					ResetLoginFlow();

					game.gui.login.loginMenu.FadeOut(0.0f);

					game.StartCoroutine(SendInviteRequestRoutine(scenePostId));
				});

				game.gui.login.facebookLogin.SetAdditionalFacebookLoginCallback(delegate
				{
					ResetLoginFlow();

					game.gui.login.loginMenu.FadeOut(0.0f);

					game.StartCoroutine(SendInviteRequestRoutine(scenePostId));
				});

				game.gui.register.SetAdditionalRegisterCallback(delegate
				{
					ResetLoginFlow();

					game.gui.register.registerMenu.FadeOut(0.0f);

					game.StartCoroutine(SendInviteRequestRoutine(scenePostId));
				});

				game.gui.ChangeState(GuiState.user);

				game.gui.login.loginMenu.FadeIn(1.0f);

				game.gui.login.loginMenu.loginMenuPanels.FadeIn(1.0f);

				// Enabled again because sending now waits for the user to log in or register.
				submitButton.button.interactable = true;

				return;
			}

			game.StartCoroutine(SendInviteRequestRoutine(scenePostId));
		});
	}

	private IEnumerator EmailFieldAutocompleteRoutine(string keyword)
	{
		// Runs game.users.SearchUser through ReturnDataCoroutine so its result can be read after
		// the yield.
		ReturnDataCoroutine getUsersRoutine = new ReturnDataCoroutine(game, game.users.SearchUser(keyword));

		yield return getUsersRoutine.coroutine;

		// With no result, the list is cleared, hidden and its loading indicator stopped.
		if (getUsersRoutine.result == null)
		{
			friendEmailAutoCompleteList.ClearAllResults();

			friendEmailAutoCompleteList.gameObject.SetActive(false);

			friendEmailAutoCompleteList.loadingHolder.StopLoading();

			yield break;
		}

		UserSearchResults userSearchResults = (UserSearchResults)getUsersRoutine.result;

		if (userSearchResults == null)
		{
			friendEmailAutoCompleteList.loadingHolder.StopLoading();

			yield break;
		}

		friendEmailAutoCompleteList.ClearAllResults();

		// An empty result hides the list; the loop below then adds nothing.
		if (userSearchResults.results.Length == 0)
		{
			friendEmailAutoCompleteList.loadingHolder.StopLoading();

			friendEmailAutoCompleteList.gameObject.SetActive(false);
		}

		foreach (string result in userSearchResults.results)
		{
			friendEmailAutoCompleteList.AddResult(result);
		}

		friendEmailAutoCompleteList.loadingHolder.StopLoading();
	}

	/// <summary>
	/// Clears all three extra callbacks so a later login doesn't send another invite, then restores
	/// the caller's sub-state and the login menu's default title and message.
	/// </summary>
	private void ResetLoginFlow()
	{
		game.gui.login.SetAdditionalLoginCallback(null);
		game.gui.login.facebookLogin.SetAdditionalFacebookLoginCallback(null);
		game.gui.register.SetAdditionalRegisterCallback(null);

		game.gui.ChangeSubState(callingSubState);

		game.gui.login.loginMenu.loginMenuPanels.ResetTitle();

		game.gui.login.loginMenu.loginMenuPanels.messageHolder.message.ResetMessage();

		game.gui.login.loginMenu.loginMenuPanels.messageHolder.Hide();

		game.gui.guiUser.callback = null;
	}

	public void SetScene(int scenePostId)
	{
		this.scenePostId = scenePostId;
	}

	public IEnumerator SendInviteRequestRoutine(int scenePostId)
	{
		// The string-named coroutine sets game.gui.hasInternetConnection, which is read right
		// after it finishes.
		yield return game.gui.StartCoroutine("CheckInternetConnection", Game.checkConnectionUrl);
		if (!game.gui.hasInternetConnection)
		{
			game.gui.alertOverlay.Reset().SetupForNotification().SetTitle("Couldn't connect to Talnovo!").SetMessage("Please check your internet connection and try again.").FadeIn(1.0f);

			submitButton.button.interactable = true;

			yield break;
		}

		// The scene id comes from the parameter, while email and message are read from the fields
		// when this line runs.
		WWWForm uploadForm = new WWWForm();
		uploadForm.AddField("long_term_token", game.GetCurrentUser().longTermToken);
		uploadForm.AddField("email", friendEmailField.inputField.text);
		uploadForm.AddField("message", friendMessageField.inputField.text);
		uploadForm.AddField("scene_post_id", scenePostId);
		uploadForm.AddField("app_version", Game.assetBundleVersion);

		WWW www = new WWW(url, uploadForm);
		yield return www;
		Debug.Log("Response received.");
		Debug.Log(www.text);

		// On success, the confirmation shows for one second, then the GUI returns to the caller's
		// sub-state and the panel resets and fades out.
		if (www.error == null)
		{
			string response = www.text;

			confirmationPanel.FadeIn(1.0f);

			yield return new WaitForSeconds(1.0f);

			game.gui.ChangeSubState(callingSubState);

			Reset().FadeOut(0.0f);
		}
		else
		{
			Debug.Log("There was an error.");

			submitButton.button.interactable = true;
		}

		www.Dispose();
		www = null;
	}

	/// <summary>
	/// Returns this so calls can chain, as in Reset().Hide().
	/// </summary>
	public InviteAFriend Reset()
	{
		confirmationPanel.FadeOut(0.0f);

		friendEmailField.inputField.text = string.Empty;

		friendMessageField.inputField.text = string.Empty;

		scenePostId = -1;

		submitButton.button.interactable = true;

		return this;
	}

	public void PressedResume()
	{
		Reset().Hide();
	}
}
