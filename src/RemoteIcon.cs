/*
 * Loads an icon in two steps: it posts the element slug to a game-elements endpoint, parses the
 * reply as a GameElement, and passes its iconUrl to the inherited LoadRemoteImage at 128×128. The
 * lookup runs as a coroutine on game, not on this object, and a new LoadIcon stops the previous
 * lookup first. A lookup that has already handed off to LoadRemoteImage is not affected by that
 * stop. isLoading turns true when a lookup starts and false when it aborts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Extends remote image to allow loading from json with url property
/// </summary>
public class RemoteIcon : RemoteImage
{
    [HideInInspector]
    public bool isLoading = false;
    Coroutine loadIconRoutine;

    /// <summary>
    /// Loads the icon of the given game element, querying the server for its url.
    /// </summary>
    /// <param name="itemSlug"></param>
    public RemoteIcon LoadIcon(string itemSlug)
    {
        if (loadIconRoutine != null) { game.StopCoroutine(loadIconRoutine); }
        loadIconRoutine = game.StartCoroutine(GetIconPathRoutine(itemSlug));
        return this;
    }

    IEnumerator GetIconPathRoutine(string itemSlug)
    {
        isLoading = true;
        // query element
        WWWForm form = new WWWForm();
        form.AddField("game_element_slug", itemSlug);
        string url = "https://games.example/api/get-game-elements/";
        // Debug builds, including the editor, query the stage server instead.
        if (Debug.isDebugBuild)
        {
            url = "http://stage.games.example/api/get-game-elements/";
        }
        WWW www = new WWW(url, form);

        yield return www;

        // Parse response
        string response = www.text;

        Debug.Log("[Server Response for " + itemSlug + "] " + response);

        GameElement newGameElement = null;

        // A malformed body throws here; the catch ends the routine without loading an image.
        try
        {
            newGameElement = JsonUtility.FromJson<GameElement>(response);
        }
        catch
        {
            Debug.LogWarning(itemSlug + ": No valid JSON value, aborting.");
            isLoading = false;
            yield break;
        }

        // An HTTP error or a null parse result aborts the same way.
        if (!string.IsNullOrEmpty(www.error) || newGameElement == null)
        {
            Debug.LogWarning(itemSlug + ": No valid JSON value, aborting.");
            isLoading = false;
            yield break;
        }

        www.Dispose();
        www = null;

        // From here RemoteImage sets the sprite, runs its callback and sets imageLoaded.
        LoadRemoteImage(newGameElement.iconUrl, new Vector2(128, 128));
    }
}
