/*
 * Downloads a texture with UnityWebRequest, assigns it as a sprite to image and then calls an
 * optional callback. Initialization must supply game before LoadImage, because the routine runs on
 * game and is stopped there when a new load starts or this object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

/// <summary>
/// Uses the unity web request class
/// </summary>
public class RemoteImageObject : MonoBehaviour
{
    private Game game;
    [HideInInspector]
    public bool imageLoaded = false;
    /// <summary>
    /// Kept as the IEnumerator itself so the same instance can be passed to StopCoroutine.
    /// </summary>
    IEnumerator loadImageRoutine;
    public Image image;

    public void Initialization(Game game)
    {
        this.game = game;
    }

    public void LoadImage(string url, Callback callback = null)
    {
        if (loadImageRoutine != null) { game.StopCoroutine(loadImageRoutine); }
        loadImageRoutine = LoadImageRoutine(url, callback);
        game.StartCoroutine(loadImageRoutine);
    }

    public void OnDisable()
    {
    }

    public void OnDestroy()
    {
        // The game check skips stopping when game was never set or has been destroyed.
        if (loadImageRoutine != null && game) { game.StopCoroutine(loadImageRoutine); }
    }

    IEnumerator LoadImageRoutine(string url, Callback callback)
    {
        // Waits for the static Game.game to exist before sending the request.
        while (Game.game == null)
        {
            yield return null;
        }
        UnityWebRequest www = UnityWebRequestTexture.GetTexture(url);
        yield return www.Send();

        // Any exception while reading or wrapping the texture lands in the catch, which clears the
        // sprite.
        try
        {
            Texture2D tex = DownloadHandlerTexture.GetContent(www);
            Sprite sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.0f), 1);

            if (image != null)
            {
                if (sprite != null)
                {
                    image.sprite = sprite;
                }
            }
        }
        catch
        {
            image.sprite = null;
            Debug.Log("Couldn't load image correctly.");
        }

        // Set after both success and failure, so it marks completion rather than success; the
        // callback runs in both cases too.
        imageLoaded = true;

        if (callback != null)
            callback();
    }

    public delegate void Callback();
}
