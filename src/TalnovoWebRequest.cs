/*
 * Posts form fields to a URL with UnityWebRequest and reports the outcome as the values its
 * coroutine yields. The constructor copies each field into a WWWForm, and PostRequestRoutine sends
 * it. On a reply, the routine first tries to parse the body as a TalnovoError, yielding that
 * object when its type is "error" and the body text otherwise. IsTalnovoError is also used by
 * callers to classify that result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// One POST request with form fields; its routine yields either a TalnovoError or the response
/// text.
/// </summary>
public class TalnovoWebRequest {
    private Game game;
    private WWWForm form = new WWWForm();
    private string url = string.Empty;

    /// <summary>
    /// Sent as a Cookie header when non-empty; it is filled from the reply's Set-Cookie header
    /// after a successful response, so only a later run of PostRequestRoutine on this same instance
    /// would send it.
    /// </summary>
    private string sessionCookieString = string.Empty;

    public TalnovoWebRequest(Game game, PostWebRequestFormField[] formFields, string url) {
        this.url = url;
        foreach (PostWebRequestFormField formField in formFields) {
            form.AddField(formField.fieldName, formField.fieldValue);
        }
    }

    public IEnumerator PostRequestRoutine() {
        // With no URL, nothing is sent and the routine yields no value at all.
        if (string.IsNullOrEmpty(url)) {
            yield break;
        }
        UnityWebRequest www = UnityWebRequest.Post(url, form);
        // The buffer handler keeps the body so that downloadHandler.text can be read below.
        www.downloadHandler = new DownloadHandlerBuffer();
        if (!string.IsNullOrEmpty(sessionCookieString)) {
            www.SetRequestHeader("Cookie", sessionCookieString);
        }

        yield return www.Send();

        if (www.isNetworkError) {
            Debug.LogError(www.error);
            // A network failure yields null, which IsTalnovoError treats as not an error.
            yield return null;
        } else {
            Debug.Log("[Talnovo Web Request] Response received (" + www.downloadHandler.text.Length + " characters).");

            TalnovoError result = null;
            try {
                // Any JSON body parses into a TalnovoError, with fields missing from the reply
                // left at their defaults, so the type check decides; a body that is not JSON
                // throws and is treated as no error.
                result = JsonUtility.FromJson<TalnovoError>(www.downloadHandler.text);
            } catch {
                result = null;
            }

            if (result != null && IsTalnovoError(result)) {
                Debug.LogError(result.message);
                yield return result;
            } else {
                yield return www.downloadHandler.text;

                // try to get a session cookie from the result
                www.GetResponseHeaders().TryGetValue("SET-COOKIE", out sessionCookieString);
            }
        }
    }

    /// <summary>
    /// True only for a TalnovoError whose type is exactly "error".
    /// </summary>
    public static bool IsTalnovoError(object checkObject) {
        if (checkObject is TalnovoError) {
            TalnovoError errorObject = (TalnovoError)checkObject;
            // Example: a type of "error" gives true, while "Error" or a null type gives false.
            if (!string.IsNullOrEmpty(errorObject.type) && errorObject.type.Equals("error")) {
                return true;
            } else {
                return false;
            }
        } else {
            return false;
        }
    }
}

/// <summary>
/// A name and value pair that becomes one form field, with the name used as its key.
/// </summary>
public class PostWebRequestFormField {
	public string fieldName;
	public string fieldValue;

    public PostWebRequestFormField(string fieldName, string fieldValue) {
        this.fieldName = fieldName;
        this.fieldValue = fieldValue;
    }
}
