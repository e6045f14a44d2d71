/*
 * Downloads a JSON string value from a URL, shows it through the inherited SetText and then fires
 * _callback. Initialization must set game first, because loads run and are stopped on game, and a
 * new load stops the previous one.
 */
using System.Collections;
using UnityEngine;

public class RemoteText : NewUIText
{
    private Game game;
    public _Callback _callback;
    Coroutine loadRemoteTextRoutine;

    public void Initialization(Game game)
    {
        this.game = game;
    }

    public RemoteText LoadRemoteText(string url)
    {
        if (loadRemoteTextRoutine != null) { game.StopCoroutine(loadRemoteTextRoutine); }
        loadRemoteTextRoutine = game.StartCoroutine(LoadRemoteTextRoutine(url));
        return this;
    }

    IEnumerator LoadRemoteTextRoutine(string url)
    {
        WWW www = new WWW(url);

        yield return www;

        if (www.error == null)
        {
            // Parse response
            string result = null;

            try
            {
                // JsonUtility needs an object at the top level, so the raw body is wrapped as a
                // value field; a body of "Hi" becomes {"value":"Hi"} and yields Hi without quotes.
                result = JsonUtility.FromJson<JsonStringValue>("{\"value\":" + www.text + "}").value;
            }
            catch
            {
                Debug.LogWarning("Invalid JSON value: " + www.text);
                // Invalid JSON leaves the text unchanged and skips _callback.
                yield break;
            }
            SetText(result);

            if (_callback != null)
            {
                // Unlike in RemoteImage, the callback is kept and runs again after every later
                // successful load.
                _callback();
            }
        }
        else
        {
            Debug.Log(www.error);
        }

        www.Dispose();
        www = null;
    }
    public delegate void _Callback();

    /// <summary>
    /// Target type for the wrapped body; its field name must match the key built above.
    /// </summary>
    [System.Serializable]
    private class JsonStringValue
    {
        public string value;
    }
}
