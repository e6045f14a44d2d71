/*
 * Handles push notifications for subclasses: Awake sets OneSignal to show notifications while the
 * app is in focus, then calls the subclass's Init. When a notification is opened and its
 * additional data has an action of open_user or open_game with a numeric id, that id is put into a
 * script call. A coroutine holds the call until the web view exists and has loaded. Only one call
 * waits at a time, because a newer one stops the older.
 */
using System.Collections.Generic;

using UnityEngine;
using System.Collections;

public abstract class PushNotificationsManager : MonoBehaviour
{
	/// <summary>
	/// The web view call that is still waiting; it is kept so that a later notification can stop it
	/// before it runs.
	/// </summary>
	IEnumerator callbackRoutine;

	public void OnNotificationReceived (OSNotification notification)
	{
		Debug.Log ("[Notifications Manager] Received Notification: " + notification);
	}

	public void OnNotificationOpened (OSNotificationOpenedResult result)
	{
		Debug.Log ("[Notifications Manager] Opened Notification: " + result);
		Debug.Log ("[Notifications Manager] Pressed ButtonId: " + result.action.actionID);

		Dictionary<string, object> customData = result.notification.payload.additionalData;

		if (customData != null && customData.ContainsKey ("action")) {
			Debug.Log ("[Notifications Manager] Notification has action.");

			object action;
			if (customData.TryGetValue ("action", out action)) {
				switch ((string)action) {
				case "open_user":
					object user_id;
					// Only ids whose text parses as a long go into the script string; for example,
					// 42 or "42" passes and "abc" does not.
					if (customData.TryGetValue ("user_id", out user_id) && IsNumericId (user_id)) {
						Debug.Log ("[Notifications Manager] Open User: " + user_id);

						if(callbackRoutine != null)
						{
							StopCoroutine (callbackRoutine);
						}

						string jsCall = "Talnovo.app.openUser(" + user_id + ", null)";

						Debug.Log ("[Notifications Manager] JS Call: " + jsCall);

						callbackRoutine = CallbackRoutine(delegate ()
						{
							TalnovoWebView.talnovoWebView.webview.EvaluatingJavaScript (jsCall);
						});

						StartCoroutine (callbackRoutine);
					}
					break;
				case "open_game":
					object game_id;
					if (customData.TryGetValue ("game_id", out game_id) && IsNumericId (game_id)) {
						Debug.Log ("[Notifications Manager] Open Game: " + game_id);

						if(callbackRoutine != null)
						{
							StopCoroutine (callbackRoutine);
						}

						string jsCall = "Talnovo.app.openGame(" + game_id + ", null)";

						Debug.Log ("[Notifications Manager] JS Call: " + jsCall);

						callbackRoutine = CallbackRoutine(delegate ()
						{
							TalnovoWebView.talnovoWebView.webview.EvaluatingJavaScript (jsCall);
						});

						StartCoroutine (callbackRoutine);
					}
					break;
				}
			}
		}
	}

	bool IsNumericId (object id)
	{
		long parsed;
		return id != null && long.TryParse (id.ToString (), out parsed);
	}

	public virtual void Init()
	{

	}

	public void Awake()
	{
		OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
		Init ();
	}
		
	IEnumerator CallbackRoutine(UnityEngine.Events.UnityAction callback)
	{
		// Polls once per frame, so if the web view never loads, the callback never runs.
		while (TalnovoWebView.talnovoWebView == null || !TalnovoWebView.talnovoWebView.IsLoaded ()) 
		{
			yield return null;
		}

		callback ();
	}
}
