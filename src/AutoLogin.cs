/*
 * Makes one automatic login attempt per session when initialized. With an internet connection and
 * a stored long-term token, the token is posted, and the response handler stores the returned
 * token and sets the current user. Otherwise a saved local user is loaded, or a new local user
 * named by the device identifier is created and saved.
 */
using UnityEngine;
using UnityEngine.Analytics;
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;

public class AutoLogin : PostForm
{
	public override void Initialization(Game game)
	{
		base.Initialization(game);
		
		url = "https://app.example/account/authenticate/";
		// Debug builds use the staging server instead.
		if (Debug.isDebugBuild)
		{
			url = "http://stage.app.example/account/authenticate/";
		}
		
		DoAutoLogin();
		
		// This runs right after the coroutine starts, so it sees the user state from before this
		// login attempt completes.
		if (game.IsUserLoggedIn())
		{
			game.SetCurrentUser(game.GetCurrentUser(), false);
		}
	}
	
	private void DoAutoLogin()
	{
		// The flag is set before the coroutine starts, so later Initialization calls in the same
		// session skip the attempt.
		if (CurrentUser.currentUser.GetAlreadyTriedToLogin())
		{
			return;
		}
		
		CurrentUser.currentUser.SetAlreadyTriedToLogin(true);

		StartCoroutine("AutoLoginRoutine");
	}
	
	private IEnumerator AutoLoginRoutine()
	{
		yield return game.gui.StartCoroutine("CheckInternetConnection", url);
		if (game.gui.hasInternetConnection && PlayerPrefs.HasKey("LongTermToken"))
		{
			Debug.Log("[User Controller] Has long term token.");
			string longTermToken = PlayerPrefs.GetString("LongTermToken");
			SetFields(new PostFormField("long_term_token", longTermToken));
			SubmitForm();
		}
		else
		{
			Debug.Log("Check player prefs");
			if (PlayerPrefs.HasKey("LocalUserData"))
			{
				Debug.Log("[User Controller] Has local user data.");
				game.SetCurrentUser(JsonUtility.FromJson<UserData>(PlayerPrefs.GetString("LocalUserData")), true);
				Debug.Log(JsonUtility.ToJson(game.GetCurrentUser()));
			}
			else
			{
				Debug.Log("[User Controller] Setting local user data.");
				UserData localUserData = new UserData();
				localUserData.type = "local";
				localUserData.username = SystemInfo.deviceUniqueIdentifier;
				localUserData.id = -1;
				
				game.SetCurrentUser(localUserData, true);
				PlayerPrefs.SetString("LocalUserData", JsonUtility.ToJson(localUserData));
			}
		}
		CurrentUser.currentUser.SetAlreadyTriedToLogin(true);
	}
	
	protected override PostForm PostCallback(string response)
	{
		// The response is parsed as user data first only to read its type field; an error type is
		// parsed again as an error object and logged.
		UserData userData = JsonUtility.FromJson<UserData>(response);
		if (userData.type == "TalnovoError")
		{
			TalnovoError talnovoError = JsonUtility.FromJson<TalnovoError>(response);
			Debug.Log(talnovoError.message);
		}
		else if (userData.type == "UserData")
		{
			if (formMessage != null)
			{
				formMessage.HideMessage();
			}

			// The returned token is saved before the check, so it is stored even when
			// CheckLongTermToken rejects it.
			PlayerPrefs.SetString("LongTermToken", userData.longTermToken);
			
			if (Core.CheckLongTermToken(userData.longTermToken))
			{
				Debug.Log("[User Controller] Set current user based on long term token.");
				game.SetCurrentUser(userData, false);
				Analytics.CustomEvent("UserAutoLogin", new System.Collections.Generic.Dictionary<string, object>
				{
					{ "username", userData.username }
				});
			}
		}

		return this;
	}
}

/// <summary>
/// Serializable wrapper for a string list, a shape JsonUtility can read and write where a bare
/// top-level list would not work.
/// </summary>
[System.Serializable]
public class ItemCollection
{
	public List<string> items = new List<string>();
}
