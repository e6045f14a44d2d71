/*
 * Logs the user in through the Facebook SDK and the game's own server. A click disables the button
 * and starts a coroutine that initializes the SDK, then asks for read permissions under an
 * eight-second timeout. On success it fetches the profile from the Graph API and posts it with the
 * access token to the server URL. The server's JSON reply is parsed as UserData, stored in
 * PlayerPrefs and set as the current user. The button is enabled again on the handled failure
 * paths and once the reply has been processed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Facebook.Unity;
using Facebook.MiniJSON;

using UnityEngine.Analytics;

public class FacebookLogin : TalnovoButton
{
    #region Delegates

    public delegate void AdditionalFacebookLoginCallback();
    
    #endregion

    #region Variables

    private string url;

    public Register register;
    public Login login;

    public Panel registerMenu;

    public AdditionalFacebookLoginCallback additionalFacebookLoginCallback;
    
    #endregion
    
    #region Initialization

    public override void Initialization (Game game)
	{
		base.Initialization (game);

        // Debug builds post to a separate staging endpoint instead.
        url = "https://gamestudio.example/account/authenticate-facebook/";

        if (Debug.isDebugBuild)
		{
			url = "http://stage.gamestudio.example/account/authenticate-facebook/";
		}
    }

    #endregion

    #region Callbacks

    public override void OnClick()
    {
        base.OnClick();

        // Disabled so that only one login runs at a time; OnEnable and the result handlers enable
        // it again.
        button.interactable = false;

        // Started by name, as TimeOutRoutine is too, because StopCoroutine with a string only
        // stops coroutines that were started by name.
        StartCoroutine("FacebookInitializationRoutine");
    }

    public void OnEnable()
    {
        button.interactable = true;
    }

    #endregion


    #region Facebook

    IEnumerator FacebookInitializationRoutine()
    {
        // Init is skipped when the SDK is already initialized. The null arguments pass no
        // callbacks, so the loop below polls once per frame until the SDK reports ready.
        if (!FB.IsInitialized)
        {
            FB.Init
            (
                null,
                null,
                null
            );
        }

        while (!FB.IsInitialized)
        {
            yield return null;
        }

        FB.ActivateApp();

        DoLogin();
    }

    protected void DoLogin()
    {
        // The timeout runs from here until AuthCallback stops it, so the later Graph request and
        // server post are not covered by it.
        StartCoroutine("TimeOutRoutine");

        List<string> perms = new List<string>() { "public_profile", "email", "user_friends" };
        FB.LogInWithReadPermissions(perms, AuthCallback);
    }

    /// <summary>
    /// Sends only the current token and user id, and hands the reply to the same handler a full
    /// login uses.
    /// </summary>
    IEnumerator DoAutoLoginRoutine()
    {
        WWWForm form = new WWWForm();

        form.AddField("facebook_access_token", AccessToken.CurrentAccessToken.TokenString);
        form.AddField("facebook_user_id", AccessToken.CurrentAccessToken.UserId);

        WWW www = new WWW(url, form);

        yield return www;

        string response = www.text;

        www.Dispose();
        www = null;

        FacebookUserRoutineCallback(response);
    }

    private void AuthCallback(ILoginResult result)
    {
        // Stopped first so the timeout alert cannot appear after the login dialog has answered.
        StopCoroutine("TimeOutRoutine");

        // Success is judged by FB.IsLoggedIn rather than by the result object; any other outcome
        // is treated as a cancel.
        if (FB.IsLoggedIn)
        {
            FB.API("/me?fields=first_name,last_name,name,email", HttpMethod.GET, PostToServer);
        }
        else
        {
            button.interactable = true;

            Debug.Log("User cancelled login");
        }
    }

    private void PostToServer(IGraphResult result)
    {
        if(result.Error == null)
        {
            StartCoroutine("FacebookUserRoutine", result);
        }
        else
        {
            Debug.Log(result.Error);

            game.gui.alertOverlay.SetupForNotification().SetTitle("There was an error.").SetMessage("Please try again.").FadeIn();
            button.interactable = true;
        }
    }

    IEnumerator FacebookUserRoutine(IGraphResult result)
    {
        // Email is the only field with a fallback; the three name entries are read directly from
        // the dictionary.
        IDictionary dict = Facebook.MiniJSON.Json.Deserialize(result.RawResult) as IDictionary;

        string facebookFirstName = dict["first_name"].ToString();
        string facebookLastName = dict["last_name"].ToString();
        string facebookFullName = dict["name"].ToString();

        string facebookEmail = "No email provided.";

        if (dict["email"] != null) facebookEmail = dict["email"].ToString();

        WWWForm form = new WWWForm();

        form.AddField("facebook_access_token", AccessToken.CurrentAccessToken.TokenString);
        form.AddField("facebook_user_id", AccessToken.CurrentAccessToken.UserId);
        form.AddField("facebook_user_name", facebookFullName);
        form.AddField("facebook_first_name", facebookFirstName);
        form.AddField("facebook_last_name", facebookLastName);
        form.AddField("facebook_email", facebookEmail);
        form.AddField("facebook_app_id", FB.AppId);

        WWW www = new WWW(url, form);

        Debug.Log(url);

        yield return www;

        string response = www.text;

        www.Dispose();
        www = null;

        FacebookUserRoutineCallback(response);
    }

    /// <summary>
    /// Parses the reply with JsonUtility. A malformed reply throws ArgumentException, which is
    /// caught so it takes the same alert path as a null result. The type field then picks the
    /// branch: "TalnovoError" reparses the reply for its message and fades in the login menu,
    /// "UserData" stores the session, and any other type only re-enables the button.
    /// </summary>
    protected FacebookLogin FacebookUserRoutineCallback(string response)
    {
        StopCoroutine("TimeOutRoutine");

        UserData userData = null;

        try
        {
            userData = JsonUtility.FromJson<UserData>(response);
        }
        catch (System.ArgumentException)
        {
        }

        if (userData == null)
        {
            game.gui.alertOverlay.SetupForNotification().SetTitle("There was an error.").SetMessage("Please try again.").FadeIn();
            button.interactable = true;

            return this;
        }

        if (userData.type == "TalnovoError") 
        {
            TalnovoError talnovoError = JsonUtility.FromJson<TalnovoError>(response);

            Debug.Log(talnovoError.message);
            
            game.gui.alertOverlay.SetupForNotification().SetTitle("There was an error.").SetMessage("Please try again.").FadeIn();
            login.loginMenu.FadeIn();
        }
        else if (userData.type == "UserData") 
        {
            Debug.Log(userData.username);
            
            // The token and user JSON are saved before Core.CheckLongTermToken runs, so they stay
            // persisted even if that check fails.
            PlayerPrefs.SetString("LongTermToken", userData.longTermToken);
            PlayerPrefs.SetString("LocalUserData", JsonUtility.ToJson(userData as UserData));

            if (Core.CheckLongTermToken(userData.longTermToken)) 
            {
                Debug.Log("[Facebook Login Controller] Set current user.");

                game.SetCurrentUser(userData);

                // A registered callback replaces the default step of hiding the register and login
                // menus.
                if (additionalFacebookLoginCallback != null)
                {
                    additionalFacebookLoginCallback();
                }
                else
                {
                    registerMenu.Hide();
                    login.loginMenu.FadeOut();
                }

                Analytics.CustomEvent("UserFacebookLogin", new Dictionary<string, object>
                {
                    { "username", userData.username },
                });
            }
        }

        button.interactable = true;

        return this;
    }
    
    public void SetAdditionalFacebookLoginCallback(AdditionalFacebookLoginCallback additionalFacebookLoginCallback)
    {
        this.additionalFacebookLoginCallback = additionalFacebookLoginCallback;
    }
    
    /// <summary>
    /// Fires eight seconds after DoLogin unless it is stopped first; it shows an alert and
    /// re-enables the button.
    /// </summary>
    IEnumerator TimeOutRoutine()
    {
        Debug.Log("Started");

        yield return new WaitForSeconds(8);

        Debug.Log("Operation timed out.");

        game.gui.alertOverlay.SetupForNotification().SetTitle("Sorry, something went wrong!").SetMessage("Please try again.").FadeIn();
        button.interactable = true;
    }

    #endregion

    #region General

    #endregion
}
