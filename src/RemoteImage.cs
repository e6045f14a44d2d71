/*
 * Downloads an image from a URL, shows it as a sprite on the inherited image and then calls
 * UpdateSize. Each LoadRemoteImage call stops the previous download coroutine on game, so only the
 * latest request assigns a sprite. loadRemoteImagecallback fires once after a successful load and
 * is then cleared, so it must be set again before each load that needs it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RemoteImage : AspectRatioController
{
    [HideInInspector]
    public bool imageLoaded = false;
    public _Callback loadRemoteImagecallback;
    Coroutine loadRemoteImageRoutine;

    public RemoteImage LoadRemoteImage(string url, Vector2 dimensions)
    {
        if (loadRemoteImageRoutine != null) { game.StopCoroutine(loadRemoteImageRoutine); }
        loadRemoteImageRoutine = game.StartCoroutine(LoadRemoteImageRoutine(url, dimensions));
        return this;
    }

    IEnumerator LoadRemoteImageRoutine(string url, Vector2 dimensions)
    {
        // Reset first so readers see false while a new download is pending, even if an earlier one
        // finished.
        imageLoaded = false;
        WWW www = new WWW(url);
        yield return www;

        if (www.error == null)
        {
            // LoadImageIntoTexture replaces the size and pixels of this texture with the
            // downloaded image, so the given dimensions are only a starting size.
            Texture2D texture = new Texture2D((int)dimensions.x, (int)dimensions.y, TextureFormat.RGB24, false);
            texture.filterMode = FilterMode.Trilinear;
            www.LoadImageIntoTexture(texture);

            // Pivot at bottom center and one pixel per unit.
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.0f), 1);

            if (image != null)
            {
                image.sprite = sprite;
            }

            if (loadRemoteImagecallback != null)
            {
                loadRemoteImagecallback();
                loadRemoteImagecallback = null;
            }

            imageLoaded = true;

            UpdateSize();
        }
        else
        {
            // On error the sprite, callback and imageLoaded stay as they were.
            Debug.Log(www.error);
        }
        www.Dispose();
        www = null;
    }

    public delegate void _Callback();
}
