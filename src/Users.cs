/*
 * Talks to the web API about other users. SearchUser posts a keyword and yields the parsed results
 * as its final value, while the add-coinz and add-poinz calls post an amount for a username
 * without reading the reply. Each request runs as a coroutine through TalnovoWebRequest and
 * ReturnDataCoroutine, so Initialization must set the game first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.Events;

/// <summary>
/// JsonUtility shape of the search reply: an object with a results array of strings.
/// </summary>
[System.Serializable]
public class UserSearchResults{
	public string[] results;
}

public class Users : MonoBehaviour {
    public LocalUser localUser;

    Game game;

    public void Initialization(Game game){
        this.game = game;
    }

    #region Search User
	public IEnumerator SearchUser(string keyword, SearchUserCallback searchUserCallback = null) {
        TalnovoWebRequest talnovoWebRequest = new TalnovoWebRequest (game, new PostWebRequestFormField[] {
            new PostWebRequestFormField ("keyword", keyword)
        }, Core.CreateTalnovoUrl (game, "search-user", Core.TalnovoUrlTarget.API));

        ReturnDataCoroutine returnUserResultsRoutine = new ReturnDataCoroutine (game, talnovoWebRequest.PostRequestRoutine ());
        yield return returnUserResultsRoutine.coroutine;

        // With no response the coroutine yields null and ends without calling the callback.
        if (returnUserResultsRoutine.result == null) {
            yield return null;
            yield break;
        }

        //So that there is not left over notifications...
        CurrentUser.currentUser.notifications = 0;

        UserSearchResults userSearchResults = null;
        // Invalid JSON is logged and leaves userSearchResults null, which is still yielded to the
        // caller.
        try {
            userSearchResults = JsonUtility.FromJson<UserSearchResults>((string)returnUserResultsRoutine.result);

            print ("[User Search]: "+(string)returnUserResultsRoutine.result);
        }
        catch { 
            Debug.LogWarning ("Couldn't parse JSON.");
        }

        // The callback takes no arguments and fires just before the results are yielded, so it
        // only signals completion.
        if(searchUserCallback != null)
            searchUserCallback ();
        yield return userSearchResults;
	}
    #endregion

    #region User Currency
    /// <summary>
    /// Fire-and-forget: it runs on the game object, and the default poinz type None makes
    /// poinz_type go out empty.
    /// </summary>
    public void AddCoinzToUser(string username, int amount) {
        game.StartCoroutine (AddToUserRoutine (username, "add_coinz_to_user", amount));
    }

    public void AddPoinzToUser (string username, int amount, CurrentUser.PoinzType poinzType) {
        game.StartCoroutine (AddToUserRoutine (username, "add_poinz_to_user", amount, poinzType));
    }

    IEnumerator AddToUserRoutine(string username, string action, int amount, CurrentUser.PoinzType poinzType = CurrentUser.PoinzType.None){

        print (username);

        // Play maps to poinz_play, None to an empty string, and any other type to poinz_build.
        string poinzTypeName = "poinz_build";
        if (poinzType.Equals (CurrentUser.PoinzType.Play)) {
            poinzTypeName = "poinz_play";
        } else if (poinzType.Equals(CurrentUser.PoinzType.None)){
            poinzTypeName = string.Empty;
        }

        TalnovoWebRequest talnovoWebRequest = new TalnovoWebRequest (game, new PostWebRequestFormField[] {
            new PostWebRequestFormField ("username", username),
            new PostWebRequestFormField ("action", action),
            new PostWebRequestFormField ("amount", amount.ToString ()),
            new PostWebRequestFormField ("poinz_type", poinzTypeName)
        }, Core.CreateTalnovoUrl (game, "users", Core.TalnovoUrlTarget.API));

        ReturnDataCoroutine returnResultsRoutine = new ReturnDataCoroutine (game, talnovoWebRequest.PostRequestRoutine ());
        yield return returnResultsRoutine.coroutine;

        // The reply is not used; a missing response just yields null before ending.
        if (returnResultsRoutine.result == null) {
            yield return null;
            yield break;
        }
    }
    #endregion

    /// <summary>
    /// Parameterless completion signal for SearchUser.
    /// </summary>
    public delegate void SearchUserCallback();
}
