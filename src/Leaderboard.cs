/*
 * Fetches a top-three user list for one leaderboard kind and shows each name as a numbered item.
 * Initialization starts GetLeaderboardRoutine on the game. The routine waits for Game.game, posts
 * an action chosen by leaderboardType, parses the JSON reply into LeaderboardUsers and adds one
 * item per name, ranked from 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Leaderboard : MonoBehaviour
{
	/// <summary>
	/// Chooses the action sent: get_build_leaderboard, get_play_leaderboard or
	/// get_score_leaderboard.
	/// </summary>
	public enum LeaderboardType
	{
		Build = 0,
		Play = 1,
		Score = 2
	}

	private Game game;
	public LeaderboardListItem listItemPrefab;
	public RectTransform listItemsHolder;
	public int scenePostId;
	public LeaderboardType leaderboardType;
	private List<LeaderboardListItem> listItems = new List<LeaderboardListItem>();

	public void Initialization(Game game)
	{
		this.game = game;

		GetBuildLeaderBoard();
	}

	/// <summary>
	/// Runs the routine for whatever leaderboardType holds, not only Build.
	/// </summary>
	public void GetBuildLeaderBoard()
	{
		game.StartCoroutine(GetLeaderboardRoutine());
	}

	public IEnumerator GetLeaderboardRoutine()
	{
		// Polls once per frame until the static Game.game exists; the request uses Game.game, not
		// the stored game field.
		while (Game.game == null)
			yield return null;

		string action = "get_build_leaderboard";

		if (leaderboardType == LeaderboardType.Play)
			action = "get_play_leaderboard";
		else if (leaderboardType == LeaderboardType.Score)
			action = "get_score_leaderboard";

		TalnovoWebRequest talnovoWebRequest = null;

		// Build and Play send action and number; Score also sends scenePostId as post_id.
		if (leaderboardType == LeaderboardType.Build || leaderboardType == LeaderboardType.Play)
		{
			talnovoWebRequest = new TalnovoWebRequest(Game.game,
				new PostWebRequestFormField[] { new PostWebRequestFormField("action", action), new PostWebRequestFormField("number", "3") },
				Core.CreateTalnovoUrl(Game.game, "users", Core.TalnovoUrlTarget.API));
		}
		else if (leaderboardType == LeaderboardType.Score)
		{
			talnovoWebRequest = new TalnovoWebRequest(Game.game,
				new PostWebRequestFormField[] { new PostWebRequestFormField("action", action), new PostWebRequestFormField("number", "3"), new PostWebRequestFormField("post_id", scenePostId.ToString()) },
				Core.CreateTalnovoUrl(Game.game, "users", Core.TalnovoUrlTarget.API));
		}

		// Reached only if leaderboardType holds a value outside the three named ones.
		if (talnovoWebRequest == null)
			yield break;

		ReturnDataCoroutine returnGetLeaderboardRoutine = new ReturnDataCoroutine(Game.game, talnovoWebRequest.PostRequestRoutine());
		yield return returnGetLeaderboardRoutine.coroutine;

		LeaderboardUsers namesWrapper = JsonUtility.FromJson<LeaderboardUsers>((string)returnGetLeaderboardRoutine.result);

		// Ranks follow the reply's order: names [a, b, c] get positions 1, 2 and 3.
		int leaderboardIndex = 1;

		foreach (string userName in namesWrapper.data)
		{
			AddListItem(leaderboardIndex, userName);

			leaderboardIndex++;
		}
	}

	public void AddListItem(int position, string name)
	{
		LeaderboardListItem listItem = Instantiate(listItemPrefab);

		listItem.transform.SetParent(listItemsHolder.transform);

		// Scale is reset after reparenting, since SetParent keeps world scale by default and can
		// change localScale.
		listItem.transform.localScale = Vector3.one;

		listItem.Initialization(game, position, name);

		listItems.Add(listItem);
	}
}

/// <summary>
/// Serializable so JsonUtility can fill data from a "data" array in the reply.
/// </summary>
[Serializable]
public class LeaderboardUsers
{
	public string[] data;
}

/// <summary>
/// Stores a rank and a name and writes each to its label.
/// </summary>
public class LeaderboardListItem : MonoBehaviour
{
	private Game game;
	private int position;
	private string name;
	public Text positionLabel;
	public Text nameLabel;

	public void Initialization(Game game, int position, string name)
	{
		this.game = game;

		SetPosition(position);

		SetName(name);
	}

	public void SetPosition(int position)
	{
		this.position = position;

		positionLabel.text = position.ToString();
	}

	public void SetName(string name)
	{
		this.name = name;

		nameLabel.text = name;
	}
}
