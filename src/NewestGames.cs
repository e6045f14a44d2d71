/*
 * Loads the newest scenes and adds one game content item per scene to this section. LoadGames
 * stops any earlier run before it starts a new one, so only one request fills the section at a
 * time.
 */
using System.Collections;
using UnityEngine;

public class NewestGames : ContentItemsSection
{
	public const string apiEndpoint = "get-scenes";
	public const string apiEndpointAction = "get_all_scenes";
	public const int count = 10;
	private IEnumerator getNewestGamesRoutine;

	public void LoadGames()
	{
		if (getNewestGamesRoutine != null) StopCoroutine(getNewestGamesRoutine);

		getNewestGamesRoutine = GetNewestGamesRoutine();

		StartCoroutine(getNewestGamesRoutine);
	}

	private IEnumerator GetNewestGamesRoutine()
	{
		while (Game.game == null)
			yield return null;

		// The form field is named after apiEndpointAction and holds count as its value.
		TalnovoWebRequest talnovoWebRequest = new TalnovoWebRequest(Game.game,
		new PostWebRequestFormField[] { new PostWebRequestFormField(apiEndpointAction, count.ToString()) },
		Core.CreateTalnovoUrl(Game.game, apiEndpoint, Core.TalnovoUrlTarget.API));

		ReturnDataCoroutine returnDataRoutine = new ReturnDataCoroutine(Game.game, talnovoWebRequest.PostRequestRoutine());
		yield return returnDataRoutine.coroutine;

		// Any failure in parsing or item setup is logged as a warning; items added before the
		// failure stay.
		try
		{
			ScenesWrapper scenesWrapper = JsonUtility.FromJson<ScenesWrapper>((string)returnDataRoutine.result);

			foreach (RemoteScene remoteScene in scenesWrapper.scenes)
			{
				ChannelContentItem contentItem = AddChannelContentItem();

				// Each item is initialized, hidden, cast to GameContentItem and initialized again
				// after Setup; if the cast fails, control goes to the catch.
				contentItem.Initialization(Game.game);

				contentItem.Hide();

				GameContentItem gameContentItem = (GameContentItem)contentItem;

				gameContentItem.SetRemoteScene(remoteScene);

				gameContentItem.Setup(remoteScene.screenshotUrl, this, remoteScene.title, remoteScene.timestamp, remoteScene.likes, remoteScene.plays);

				gameContentItem.Initialization(Game.game);
			}
		}
		catch
		{
			Debug.LogWarning("Retrieving newest games failed.");
		}
	}
}
