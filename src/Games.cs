/*
 * Fills the scene browser from the server with three independent lists: a paged grid of all
 * scenes, featured highlights and most popular scenes. Each Load method starts one coroutine
 * unless that list is already loading; the coroutine clears the old buttons, checks connectivity,
 * posts a form, parses the JSON reply into ScenesWrapper, skips unusable or too-new scenes and
 * builds one button per remaining scene, whose screenshot then loads on its own. Each list has its
 * own loading flag, button list, loading indicator and message, so the three requests can overlap.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Games : SceneSetup
{
	public GameSceneButton gameSceneButtonTemplate;
	public HighlightGameSceneButton gameCommunityHighlightSceneButtonTemplate;

	public Message message;

	/// <summary>
	/// Handles kept so an older load can be stopped before a new one starts.
	/// </summary>
	public Coroutine getGamesFormServerRoutine;
	public Coroutine getFeaturedGamesFormServerRoutine;
	public Coroutine getMostPopularGamesFormServerRoutine;

	public List<GameSceneButton> gameButtons = new List<GameSceneButton>();
	public List<GameSceneButton> mostPopularButtons = new List<GameSceneButton>();
	public List<HighlightGameSceneButton> gameCommunityHighlightButtons = new List<HighlightGameSceneButton>();

	public GamesGrid gamesGrid;
	public FeaturedGames featuredGames;
	public MostPopularGames mostPopularGames;

	[HideInInspector]
	public bool isLoadingGames = false;
	[HideInInspector]
	public bool isLoadingFeaturedGames = false;
	[HideInInspector]
	public bool isLoadingMostPopularGames = false;
	public NavButtonsHolder navButtonsHolder;

	/// <summary>
	/// Sent as scenes_offset with the paged request; set it before LoadGames to fetch another page.
	/// </summary>
	private int loadGamesOffset = 0;
	[HideInInspector]
	public int scenesPerPage = 10;

	/// <summary>
	/// Total scene count from the last successful paged response.
	/// </summary>
	private int sceneCount;

	public LoadingHolder gamesLoadingHolder;
	public LoadingHolder communityHighlightsLoadingHolder;
	public LoadingHolder mostPopularGamesLoadingHolder;

	public override void Initialization(Game game)
	{
		base.Initialization(game);

		gamesLoadingHolder.Initialization(game);
		communityHighlightsLoadingHolder.Initialization(game);
		mostPopularGamesLoadingHolder.Initialization(game);

		gamesGrid.Initialization(game);
		navButtonsHolder.Initialization(game);
		// The three loads start together; each waits for its own connectivity check.
		LoadGames();
		LoadFeaturedGames();
		LoadMostPopularGames();

	}

	public Games SetLoadGamesOffset(int offset)
	{
		loadGamesOffset = offset;
		return this;
	}

	public int GetLoadGamesOffset()
	{
		return loadGamesOffset;
	}

	public Games SetSceneCount(int sceneCount)
	{
		this.sceneCount = sceneCount;
		return this;
	}

	public int GetSceneCount()
	{
		return sceneCount;
	}


	public void LoadGames()
	{
		// A load already in progress wins: the new request is dropped, not queued.
		if (isLoadingGames)
		{
			return;
		}
		if (getGamesFormServerRoutine != null)
		{
			game.StopCoroutine(getGamesFormServerRoutine);
		}
		getGamesFormServerRoutine = game.StartCoroutine(GetGamesFromServer(loadGamesOffset));
	}

	public void LoadFeaturedGames()
	{
		if (isLoadingFeaturedGames)
		{
			return;
		}
		if (getFeaturedGamesFormServerRoutine != null)
		{
			game.StopCoroutine(getFeaturedGamesFormServerRoutine);
		}
		getFeaturedGamesFormServerRoutine = game.StartCoroutine(GetFeaturedGamesFromServer());
	}

	public void LoadMostPopularGames()
	{
		if (isLoadingMostPopularGames)
		{
			return;
		}
		if (getMostPopularGamesFormServerRoutine != null)
		{
			game.StopCoroutine(getMostPopularGamesFormServerRoutine);
		}
		getMostPopularGamesFormServerRoutine = game.StartCoroutine(GetMostPopularGamesFromServer());
	}

	/// <summary>
	/// Runtime screenshot textures and sprites are not freed with their GameObject, so each is
	/// destroyed explicitly before the button; destroying the button also stops its pending
	/// screenshot download through OnDestroy. UnloadUnusedAssets then releases whatever is left
	/// unreferenced.
	/// </summary>
	public Games RemoveAllGameButtons()
	{
		foreach (GameSceneButton gameButton in gameButtons)
		{
			if (gameButton.image != null && gameButton.image.sprite != null && gameButton.image.sprite.texture != null)
			{
				Destroy(gameButton.image.sprite.texture);
			}
			if (gameButton.image != null && gameButton.image.sprite != null)
			{
				Destroy(gameButton.image.sprite);
			}
			Destroy(gameButton.gameObject);
		}
		gameButtons.Clear();
		Resources.UnloadUnusedAssets();
		return this;
	}

	public Games RemoveAllFeaturedGameButtons()
	{
		foreach (HighlightGameSceneButton gameButton in gameCommunityHighlightButtons)
		{
			if (gameButton.image != null && gameButton.image.sprite != null && gameButton.image.sprite.texture != null)
			{
				Destroy(gameButton.image.sprite.texture);
			}
			if (gameButton.image != null && gameButton.image.sprite != null)
			{
				Destroy(gameButton.image.sprite);
			}
			Destroy(gameButton.gameObject);
		}
		gameCommunityHighlightButtons.Clear();
		Resources.UnloadUnusedAssets();
		return this;
	}

	public Games RemoveAllMostPopularGameButtons()
	{
		foreach (GameSceneButton gameButton in mostPopularButtons)
		{
			if (gameButton.image != null && gameButton.image.sprite != null && gameButton.image.sprite.texture != null)
			{
				Destroy(gameButton.image.sprite.texture);
			}
			if (gameButton.image != null && gameButton.image.sprite != null)
			{
				Destroy(gameButton.image.sprite);
			}
			Destroy(gameButton.gameObject);
		}
		mostPopularButtons.Clear();
		Resources.UnloadUnusedAssets();
		return this;
	}

	/// <summary>
	/// The default offset of 1 applies only to direct calls; LoadGames passes loadGamesOffset.
	/// </summary>
	public IEnumerator GetGamesFromServer(int offset = 1)
	{
		Debug.Log("Load games from server");
		
		isLoadingGames = true;

		RemoveAllGameButtons();
		message.Hide();

		// Waits for the GUI's connectivity coroutine, started by name, and then reads the flag it
		// leaves behind.
		yield return game.gui.StartCoroutine("CheckInternetConnection", Game.checkConnectionUrl);
		
		if (!game.gui.hasInternetConnection)
		{
			navButtonsHolder.Hide();
			message.FadeIn(1);
			gamesGrid.Hide();
			// The flag is cleared here, on the error exit and at the end; while it stays set,
			// LoadGames ignores calls.
			isLoadingGames = false;
			yield break;
		}

		navButtonsHolder.FadeIn(1);
		gamesGrid.Hide();
		gamesLoadingHolder.StartLoading().FadeIn(1);
		message.Hide();
		
		WWWForm form = new WWWForm();
		form.AddField("get_all_scenes", scenesPerPage);
		form.AddField("scenes_offset", offset);
		form.AddField("build_version", Game.assetBundleVersion);
		
		string url = "https://scenes.example/api/get-scenes/";
		// Staging builds post to the staging host instead.
		if (game.environment == Game.DevelopmentEnvironment.StagingServer) {
			url = "http://stage.scenes.example/api/get-scenes/";
		}
		
		WWW www = new WWW(url, form);
		
		yield return www;
		
		string response = www.text;
		
		if (Debug.isDebugBuild) {
			Debug.Log("[Server Response] " + response);
		}
		
		// The loading indicator is removed and the grid faded in before the error check, so a
		// failed request leaves an empty grid rather than a spinner.
		gamesLoadingHolder.StopLoading().Hide();
		gamesGrid.FadeIn(1);
		
		if (!string.IsNullOrEmpty(www.error) || string.IsNullOrEmpty(response))
		{
			www.Dispose();
			isLoadingGames = false;
			yield break;
		}

		// The response text is parsed as-is once the request has succeeded with a body.
		ScenesWrapper scenesWrapper = JsonUtility.FromJson<ScenesWrapper>(response);

		// The count is stored before filtering, so it includes scenes skipped below.
		SetSceneCount(scenesWrapper.scenesCount);

		foreach (RemoteScene scene in scenesWrapper.scenes)
		{

			// Entries without scene data can't produce a save game and are skipped.
			if (string.IsNullOrEmpty(scene.sceneString))
			{
				continue;
			}

			SaveGame saveGame = Core.ConstructSavegameFromJson(scene.sceneString, scene, game);

			// Downloaded scenes open straight into play: the blueprint is marked done and not
			// used.
			saveGame.blueprintDone = true;
			saveGame.useBlueprint = false;

			// Scenes saved with newer asset bundles than this build are skipped; with build
			// version 5, a scene at 6 is dropped and one at 5 or lower is kept.
			if (saveGame.assetBundleVersion > Game.assetBundleVersion)
			{
				continue;
			}

			GameSceneButton newLoadSceneButton = null;
			newLoadSceneButton = Instantiate(gameSceneButtonTemplate);
			newLoadSceneButton.transform.SetParent(buttonsGrid.transform);
			newLoadSceneButton.Initialization(game);
			
			// Title and creator are shown on two lines.
			newLoadSceneButton.SetTitle(scene.title + " by\n" + scene.creator);
			
			// SetParent keeps world scale by default, so local scale is reset to one under the
			// grid.
			newLoadSceneButton.transform.localScale = new Vector3(1f, 1f, 1f);
			
			newLoadSceneButton.scrollRects = scrollRectsToDrag;

			// Added before the screenshot starts so RemoveAllGameButtons can destroy it even
			// mid-download.
			gameButtons.Add(newLoadSceneButton);

			newLoadSceneButton.SetPostId(scene.scenePostId);
			newLoadSceneButton.SetLikes(scene.likes).SetPlays(scene.plays);
			// Zero counts hide their labels instead of showing 0.
			if (scene.likes == 0)
			{
				newLoadSceneButton.likesLabel.Hide();
			}
			if (scene.plays == 0)
			{
				newLoadSceneButton.playsLabel.Hide();
			}

			// Starts the download; the routine assigns the save game and calls Show once it
			// finishes.
			newLoadSceneButton.LoadRemoteScreenshot(scene.screenshotUrl, saveGame);


		}
		
		www.Dispose();
		www = null;

		isLoadingGames = false;

		// Reached only after a parsed response; clears any minimum height the grid's layout
		// element held.
		gamesGrid.layoutElement.minHeight = 0;
	}

	public IEnumerator GetFeaturedGamesFromServer()
	{
		
		isLoadingFeaturedGames = true;
		
		RemoveAllFeaturedGameButtons();
		featuredGames.message.Hide();

		yield return game.gui.StartCoroutine("CheckInternetConnection", Game.checkConnectionUrl);
		
		if (!game.gui.hasInternetConnection)
		{
			featuredGames.message.FadeIn(1);
			featuredGames.featuredGamesHolder.Hide();
			isLoadingFeaturedGames = false;
			yield break;
		}
		
		featuredGames.message.Hide();
		featuredGames.featuredGamesHolder.Hide();
		communityHighlightsLoadingHolder.StartLoading().FadeIn(1);
		
		WWWForm form = new WWWForm();
		form.AddField("get_all_featured_scenes", scenesPerPage);
		// The featured request differs from the paged one in its field name and a fixed offset of
		// 0.
		form.AddField("scenes_offset", 0);
		form.AddField("build_version", Game.assetBundleVersion);
		
		string url = "https://scenes.example/api/get-scenes/";
		if (game.environment == Game.DevelopmentEnvironment.StagingServer)
		{
			url = "http://stage.scenes.example/api/get-scenes/";
		}
		
		WWW www = new WWW(url, form);
		
		yield return www;
		
		string response = www.text;
		if (Debug.isDebugBuild)
		{
			Debug.Log("[Server Response] " + response);
		}
		
		communityHighlightsLoadingHolder.StopLoading().Hide();
		featuredGames.featuredGamesHolder.FadeIn(1);
		if (!string.IsNullOrEmpty(www.error) || string.IsNullOrEmpty(response))
		{
			www.Dispose();
			isLoadingFeaturedGames = false;
			yield break;
		}
		
		ScenesWrapper scenesWrapper = JsonUtility.FromJson<ScenesWrapper>(response);
		
		foreach (RemoteScene scene in scenesWrapper.scenes)
		{
			
			if (string.IsNullOrEmpty(scene.sceneString))
			{
				continue;
			}
			
			SaveGame saveGame = Core.ConstructSavegameFromJson(scene.sceneString, scene, game);
			
			saveGame.blueprintDone = true;
			saveGame.useBlueprint = false;
			
			if (saveGame.assetBundleVersion > Game.assetBundleVersion)
			{
				continue;
			}
			
			HighlightGameSceneButton newLoadSceneButton = null;
			newLoadSceneButton = Instantiate(gameCommunityHighlightSceneButtonTemplate);
			newLoadSceneButton.transform.SetParent(featuredGames.buttonsGrid.transform);
			newLoadSceneButton.Initialization(game);
			
			newLoadSceneButton.SetTitle(scene.title + " by\n" + scene.creator);
			
			newLoadSceneButton.transform.localScale = new Vector3(1f, 1f, 1f);
			
			newLoadSceneButton.scrollRects = featuredGames.scrollRectsToDrag;

			gameCommunityHighlightButtons.Add(newLoadSceneButton);

			newLoadSceneButton.SetPostId(scene.scenePostId);
			newLoadSceneButton.LoadRemoteScreenshot(scene.screenshotUrl, saveGame);

			// SetupGameSceneButton returns the button for chaining before the announcement, likes
			// and plays are applied; by this point the screenshot download has already started.
			newLoadSceneButton.SetupGameSceneButton().SetAnnouncement(scene.announcement).SetLikes(scene.likes).SetPlays(scene.plays);
			if (scene.likes == 0)
			{
				newLoadSceneButton.likesLabel.Hide();
			}
			if (scene.plays == 0)
			{
				newLoadSceneButton.playsLabel.Hide();
			}


		}
		
		www.Dispose();
		www = null;
		
		isLoadingFeaturedGames = false;
	}

	public IEnumerator GetMostPopularGamesFromServer()
	{
		
		isLoadingMostPopularGames = true;
		
		RemoveAllMostPopularGameButtons();
		mostPopularGames.message.Hide();

		yield return game.gui.StartCoroutine("CheckInternetConnection", Game.checkConnectionUrl);
		
		if (!game.gui.hasInternetConnection)
		{
			mostPopularGames.message.FadeIn(1);
			mostPopularGames.mostPopularHolder.Hide();
			isLoadingMostPopularGames = false;
			yield break;
		}
		
		mostPopularGames.message.Hide();
		mostPopularGames.mostPopularHolder.Hide();
		mostPopularGamesLoadingHolder.StartLoading().FadeIn(1);
		
		WWWForm form = new WWWForm();
		// No offset is sent for the most popular list.
		form.AddField("get_most_popular_scenes", scenesPerPage);
		form.AddField("build_version", Game.assetBundleVersion);
		
		string url = "https://scenes.example/api/get-scenes/";
		if (game.environment == Game.DevelopmentEnvironment.StagingServer)
		{
			url = "http://stage.scenes.example/api/get-scenes/";
		}
		
		WWW www = new WWW(url, form);
		
		yield return www;
		
		string response = www.text;
		if (Debug.isDebugBuild)
		{
			Debug.Log("[Server Response] " + response);
		}
		
		mostPopularGamesLoadingHolder.StopLoading().Hide();
		mostPopularGames.mostPopularHolder.FadeIn(1);
		if (!string.IsNullOrEmpty(www.error) || string.IsNullOrEmpty(response))
		{
			www.Dispose();
			isLoadingMostPopularGames = false;
			yield break;
		}
		
		ScenesWrapper scenesWrapper = JsonUtility.FromJson<ScenesWrapper>(response);
		
		foreach (RemoteScene scene in scenesWrapper.scenes)
		{
			
			if (string.IsNullOrEmpty(scene.sceneString))
			{
				continue;
			}
			
			SaveGame saveGame = Core.ConstructSavegameFromJson(scene.sceneString, scene, game);
			
			// Unlike the other two lists, blueprintDone is left as the save game was constructed;
			// only useBlueprint is turned off.
			saveGame.useBlueprint = false;
			
			if (saveGame.assetBundleVersion > Game.assetBundleVersion)
			{
				continue;
			}
			
			GameSceneButton newLoadSceneButton = null;
			newLoadSceneButton = Instantiate(gameSceneButtonTemplate);
			newLoadSceneButton.transform.SetParent(mostPopularGames.buttonsGrid.transform);
			newLoadSceneButton.Initialization(game);
			
			newLoadSceneButton.SetTitle(scene.title + " by\n" + scene.creator);
			
			newLoadSceneButton.transform.localScale = new Vector3(1f, 1f, 1f);
			
			newLoadSceneButton.scrollRects = mostPopularGames.scrollRectsToDrag;

			mostPopularButtons.Add(newLoadSceneButton);

			newLoadSceneButton.SetPostId(scene.scenePostId);

			newLoadSceneButton.SetLikes(scene.likes).SetPlays(scene.plays);
			if (scene.likes == 0)
			{
				newLoadSceneButton.likesLabel.Hide();
			}
			if (scene.plays == 0)
			{
				newLoadSceneButton.playsLabel.Hide();
			}
			
			newLoadSceneButton.LoadRemoteScreenshot(scene.screenshotUrl, saveGame);
			
		}
		
		www.Dispose();
		www = null;
		
		isLoadingMostPopularGames = false;
	}

}

/// <summary>
/// Top-level shape of the get-scenes JSON reply; field names must match the response keys for
/// JsonUtility to fill them.
/// </summary>
public class ScenesWrapper
{
	public RemoteScene[] scenes;
	public int scenesCount;
}

/// <summary>
/// Serializable so JsonUtility can fill each element of the scenes array; the ids default to -1
/// when the reply omits them.
/// </summary>
[System.Serializable]
public class RemoteScene
{
	public string sceneString;
	public string screenshotUrl;
	public string title;
	public string description;
	public string creator;
	public int scenePostId = -1;
	public int creatorId = -1;
	public bool isCommunityHighlight;
	public string announcement;
	public int likes;
	public int plays;
	public long timestamp;
	public string basePack;
	public string permalink;
	public int highscore;
}
