/*
 * Like button for a scene. Like reads the scene IDs stored as JSON under the PlayerPrefs key
 * likes. If this post is new and no request is running, LikeRoutine posts the ID through game's
 * coroutine runner. On success the ID list is saved, the creator gets points and the label shows
 * the returned count. GetLikesRoutine only fetches the count. Both routines check the connection
 * first and wrap the request in StartLoading and StopLoading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LikeButton : LoadingButton {
	#region Implementation
	/// <summary>
	/// Set through SetPostId before Like or GetLikesRoutine; sent as scene_id.
	/// </summary>
	private int postId;
	/// <summary>
	/// Used to award points to the creator after a successful like.
	/// </summary>
	private string creatorName;
	private int creatorId;
	
	private Coroutine likeRoutine;
	public IEnumerator getLikesRoutine;
	/// <summary>
	/// Keeps Like from starting a second request; every exit of LikeRoutine clears it.
	/// </summary>
	private bool likeRoutineRunning = false;

	/// <summary>
	/// Reloaded from PlayerPrefs on each Like. An ID added for a failed request is dropped on the
	/// next call, because only success saves it.
	/// </summary>
	private Likes globalLikes;

	private string url = "https://scenes.example/api/like-scene/";

	public override void Initialization (Game game) {
		base.Initialization (game);

		// Debug builds use a separate staging endpoint.
		if (Debug.isDebugBuild) {
			url = "http://stage.scenes.example/api/like-scene/";
		}
	}

	/// <summary>
	/// getLikesRoutine is stopped through game, so this only stops it if it runs there.
	/// </summary>
	public void OnDestroy() {
		if ((getLikesRoutine != null) && 
		    (game != null)) {
			game.StopCoroutine(getLikesRoutine);
		}
	}

	public override void OnClick () {
		base.OnClick ();
			
		Like();
	}	

	public void Like() {
		if (PlayerPrefs.HasKey("likes")) {
			globalLikes = JsonUtility.FromJson<Likes>(PlayerPrefs.GetString("likes"));
		} else {
			globalLikes = new Likes();
		}

		// The ID is marked liked in memory here and reaches PlayerPrefs only after LikeRoutine
		// succeeds.
		if (!likeRoutineRunning && !globalLikes.sceneIds.Contains(postId)) {
			globalLikes.sceneIds.Add(postId);
			likeRoutine = game.StartCoroutine(LikeRoutine());
		} else {
			Debug.Log("Scene has already been liked!");
		}
	}

	public LikeButton SetPostId(int postId) {
		this.postId = postId;
		return this;
	}

	public LikeButton SetCreatorName(string creatorName) {
		this.creatorName = creatorName;
		return this;
	}

	public LikeButton SetCreatorId(int creatorId) {
		this.creatorId = creatorId;
		return this;
	}

	public int GetCreatorId() {
		return creatorId;
	}

	public int GetPostId() {
		return postId;
	}

	public IEnumerator GetLikesRoutine() {
		StartLoading();
		// Waits for the GUI's connection check, then reads the result from hasInternetConnection.
		yield return game.gui.StartCoroutine("CheckInternetConnection", Game.checkConnectionUrl);

		if (!game.gui.hasInternetConnection) {
			buttonLabel.SetText(string.Empty);
			StopLoading();
			yield break;
		}

		// place a like
		WWWForm form = new WWWForm();
		form.AddField("scene_id", postId);
		// Unlike LikeRoutine, this request also sends get_likes.
		form.AddField("get_likes", postId);
		WWW www = new WWW(url, form);
		yield return www;

		// retrieve server response
		string response = www.text;
		// Text and error are read before Dispose. An error or a non-integer body leaves the label
		// empty.
		bool requestFailed = !string.IsNullOrEmpty(www.error);
		www.Dispose();
		www = null;
		Debug.Log("[Like Scene] " + response);

		// check amount of likes and update label
		int likes;
		if (!requestFailed && int.TryParse(response, out likes)) {
			buttonLabel.SetText(likes.ToString());
		} else {
			buttonLabel.SetText(string.Empty);
		}

		StopLoading();
	}

	private IEnumerator LikeRoutine() {
		likeRoutineRunning = true;
		StartLoading();
		yield return game.gui.StartCoroutine("CheckInternetConnection", Game.checkConnectionUrl);

		if (!game.gui.hasInternetConnection) {
			StopLoading();
			likeRoutineRunning = false;
			game.gui.alertOverlay
				.Reset().SetupForNotification()
				.SetTitle("Couldn't connect to Talnovo!")
				.SetMessage("Please check your internet connection and try again.")
				.FadeIn(1.0f);
			yield break;
		}

		// place a like
		WWWForm form = new WWWForm();
		form.AddField("scene_id", postId);
		WWW www = new WWW(url, form);
		yield return www;

		// retrieve server response
		string response = www.text;
		bool requestFailed = !string.IsNullOrEmpty(www.error);
		www.Dispose();
		www = null;
		Debug.Log("[Like Scene] " + response);

		if (requestFailed) {
			StopLoading();
			likeRoutineRunning = false;
			yield break;
		}

		// The like is saved and points awarded before the count is parsed, so both happen even
		// when the body is not an integer.
		PlayerPrefs.SetString("likes", JsonUtility.ToJson(globalLikes));
		// Awards 100 Build points to the creator by name.
		game.users.AddPoinzToUser(creatorName, 100, CurrentUser.PoinzType.Build);

		// check amount of likes and update label
		int likes;
		if (!int.TryParse(response, out likes)) {
			StopLoading();
			likeRoutineRunning = false;
			yield break;
		}
		if (likes == 1) {
			buttonLabel.SetText(likes.ToString());
		} else {
			buttonLabel.SetText(likes.ToString());
		}

		StopLoading();
		likeRoutineRunning = false;
	}
	#endregion
}

[System.Serializable]
public class Likes {
	/// <summary>
	/// Serialized with JsonUtility into the likes PlayerPrefs string.
	/// </summary>
	public List<int> sceneIds = new List<int>();
}
