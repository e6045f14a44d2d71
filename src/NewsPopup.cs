/*
 * Popup that announces one news item. Initialization calls LoadRemoteNews, which checks the
 * connection, fetches the JSON, fills in the title, text and cover image, waits, and then shows
 * the popup. It does none of this when news was already shown or the item was dismissed earlier.
 * Closing the popup destroys the cover texture and the popup itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NewsPopup : Popup {
	/// <summary>
	/// Endpoint for the news request; in debug builds Initialization replaces it with a separate
	/// one.
	/// </summary>
	private string url = "https://game-portal.example/api/get-news/";

	public RemoteText title;
	public RemoteImage coverImage;
	public RemoteText text;
	/// <summary>
	/// Kept so that a new request can stop the one still running.
	/// </summary>
	private Coroutine loadRemoteNewsRoutine;

	[HideInInspector]
	public NewsItem newsItem;

	public override void Initialization (Game game) {
		base.Initialization(game);
		this.game = game;

		if (Debug.isDebugBuild) {
			url = "http://stage.game-portal.example/api/get-news/";	
		}

		title.Initialization(game);
		text.Initialization(game);
		coverImage.Initialization(game);

		LoadRemoteNews();
	}

	public NewsPopup LoadRemoteNews (float delay = 1.5f) {
		// Returns at once when the persistent flag says news has already been shown.
		if (PersistentSceneData.persistentSceneData.GetNewsAlreadyShown()) return this;
		if (loadRemoteNewsRoutine != null) {
			game.StopCoroutine(loadRemoteNewsRoutine);
		}

		loadRemoteNewsRoutine = game.StartCoroutine(LoadRemoteNewsRoutine(delay));
		return this;
	}

	private IEnumerator LoadRemoteNewsRoutine (float delay = 1.5f) {
		// Waits for the GUI's connection check to finish before reading hasInternetConnection.
		// Without a connection, the routine ends without setting the shown flag.
		yield return game.gui.StartCoroutine("CheckInternetConnection", Game.checkConnectionUrl);
		if (!game.gui.hasInternetConnection) {
			yield break;
		}
		
		WWW www = new WWW(url);
		yield return www;

		if (www.error == null) {
			try {
				newsItem = JsonUtility.FromJson<NewsItem> (www.text);
			} catch {
				// A parse failure ends the routine early, so the shown flag stays unset.
				Debug.LogWarning("Can't parse JSON, invalid value.");
				yield break;
			}

			// The cancel button writes the idSlug key, so an item that was dismissed once is
			// skipped here, again without setting the shown flag.
			if (newsItem == null || PlayerPrefs.HasKey(newsItem.idSlug)) {
				yield break;
			}
	
			title.SetText(newsItem.title);
			text.SetText(newsItem.text);
			coverImage.LoadRemoteImage(newsItem.imageUrl, new Vector2(256f, 256f));
			// The popup appears after the delay or after the cover image finishes loading,
			// whichever comes later. With the default 1.5 s and an image that takes 2 s, it shows
			// at about 2 s.
			yield return new WaitForSeconds(delay);
			while (!coverImage.imageLoaded) {
				yield return null;
			}
			ShowPopup();
		} else {
			Debug.LogWarning(www.error);
		}
		www.Dispose();
		www = null;

		// Reached both after the popup was shown and after a request error, and either way it
		// stops later loads.
		PersistentSceneData.persistentSceneData.SetNewsAlreadyShown(true);
	}

	/// <summary>
	/// Closing is final, because the cover texture and the popup's own GameObject are destroyed.
	/// </summary>
	public override Popup HidePopup () {
		base.HidePopup ();
		Texture2D toUnload = coverImage.image.sprite.texture;
		coverImage.image.sprite = null;
		Destroy(toUnload);
		Destroy(this.gameObject);
		return this;
	}
}
