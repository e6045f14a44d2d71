/*
 * A challenge list panel that reuses its buttons and can decline challenges. AddChallengeButton
 * takes a pooled button if one is free and instantiates a new one otherwise. Removing or clearing
 * buttons deactivates them and returns them to the pool instead of destroying them.
 * DeclineChallenge runs its request on the PersistentSceneData instance, which is kept across
 * scene loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable wrapper with a challenges array for JSON parsing.
/// </summary>
[Serializable]
public class UserChallengeData
{
	public Challenge[] challenges;
}

public class MyChallenges : Panel
{
	private Game game;
	public RectTransform challengeListItemButtonsHolder;
	public ChallengeListItemButton challengeListItemButtonPrefab;
	public List<ChallengeListItemButton> challengeListItemButtons = new List<ChallengeListItemButton>();
	public List<ChallengeListItemButton> challengeListItemButtonsPool = new List<ChallengeListItemButton>();
	public LoadingHolder loadingHolder;

	public void Initialization(Game game)
	{
		this.game = game;

		loadingHolder.Initialization(game);
	}

	public void AddChallengeButton(Challenge challenge)
	{
		ChallengeListItemButton challengeListItemButton = null;

		if (challengeListItemButtonsPool.Count > 0)
		{
			// Takes the first pooled button and reactivates it.
			challengeListItemButton = challengeListItemButtonsPool[0];

			challengeListItemButtonsPool.Remove(challengeListItemButton);

			challengeListItemButton.gameObject.SetActive(true);
		}
		else
		{
			challengeListItemButton = Instantiate(challengeListItemButtonPrefab);
		}

		challengeListItemButton.transform.SetParent(challengeListItemButtonsHolder);

		// Each new button goes after the existing ones in the holder.
		challengeListItemButton.transform.SetAsLastSibling();

		challengeListItemButton.transform.localScale = Vector3.one;

		// Called for reused buttons too, so each button is fully rebound to the new challenge.
		challengeListItemButton.Initialization(game, challenge);

		challengeListItemButtons.Add(challengeListItemButton);
	}

	public void RemoveChallengeButton(ChallengeListItemButton challengeButton)
	{
		challengeListItemButtons.Remove(challengeButton);

		challengeListItemButtonsPool.Add(challengeButton);

		challengeButton.gameObject.SetActive(false);
	}

	public void ClearAllChallengeButtons()
	{
		foreach (ChallengeListItemButton challengeListItemButton in challengeListItemButtons)
		{
			challengeListItemButtonsPool.Add(challengeListItemButton);

			challengeListItemButton.gameObject.SetActive(false);
		}

		// Cleared after the loop, because removing items during foreach would throw.
		challengeListItemButtons.Clear();
	}

	public void DeclineChallenge(Challenge challenge)
	{
		// Started on the persistent object, so the routine isn't tied to this panel's lifetime.
		PersistentSceneData.persistentSceneData.StartCoroutine(DeclineChallengeRoutine(challenge.challengeId));
	}

	private IEnumerator DeclineChallengeRoutine(int challengeId)
	{
		yield return game.gui.StartCoroutine("CheckInternetConnection", Game.checkConnectionUrl);
		// Stops when there is no connection or no logged-in user.
		if (!game.gui.hasInternetConnection || !game.IsUserLoggedIn())
			yield break;

		CurrentUser.currentUser.RemoveNotification();

		string url = "https://talnovo.example/api/challenges/";

		if (Debug.isDebugBuild)
			url = "http://stage.talnovo.example/api/challenges/";

		WWWForm uploadForm = new WWWForm();
		uploadForm.AddField("long_term_token", game.GetCurrentUser().longTermToken);
		uploadForm.AddField("challenge_action", "decline");
		uploadForm.AddField("challenge_id", challengeId);
		uploadForm.AddField("app_version", Game.assetBundleVersion);

		WWW www = new WWW(url, uploadForm);

		yield return www;

		CurrentUser.currentUser.notifications = 0;

		// The response is only logged.
		if (www.error == null)
		{
			string response = www.text;

			Debug.Log(response);
		}

		www.Dispose();
		www = null;
	}
}
