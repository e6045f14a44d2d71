using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShellTests
{
	static UniWebView Web { get { return TalnovoWebView.talnovoWebView.webview; } }

	static string Js(string message)
	{
		// Sends one message and returns the last evaluated script. If the message evaluated
		// nothing, this is an older script.
		Web.ReceiveMessage("uniwebview://" + message);
		return Web.evaluatedJavaScript.LastOrDefault();
	}

	[Fact]
	public void WebViewChecksConnectionWaitsForPushIdThenLoadsAndAnswersGetInfo()
	{
		// Starting with only two frames leaves the web view's startup sequence to run under the
		// test. The page must still be unloaded after 250 frames and then load within a bound of
		// 100.
		Harness.Start(frames: 2);
		TalnovoWebView view = TalnovoWebView.talnovoWebView;
		string loaded = null;
		// The callback records the URL on success or the error text on failure, so one string
		// checks both outcomes.
		Web.OnLoadComplete += (page, success, error) => loaded = success ? page.url : error;
		Engine.Frames(250);
		Assert.False(view.IsLoaded());
		Assert.True(Harness.Until(view.IsLoaded, 100));
		Assert.Equal("https://backend.example", loaded);
		Assert.True(Web.isVisible);
		Assert.False(view.internetConnectionToastMessage.gameObject.activeSelf);
		// The device identifier is set before get_info so the reply's JSON can be matched exactly,
		// including bundle version 62 and the empty channel and push ids.
		SystemInfo.deviceUniqueIdentifier = "dev-1";
		Assert.Equal("Talnovo.app.setInfo('{\"developmentBuild\":false,\"assetBundleVersion\":62,\"platform\":\"" + Application.platform
			+ "\",\"channelSlug\":\"\",\"onesignalUserId\":\"\",\"deviceUniqueIdentifier\":\"dev-1\"}')", Js("get_info"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ThePageFailsToLoadWhenTheServerIsDownAfterTheConnectionCheck()
	{
		Harness.Start(frames: 2);
		string error = null;
		Web.OnLoadComplete += (page, success, message) => error = message;
		// Clearing the server URL variable after start must make the page load fail with a
		// host-resolution error.
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
		Assert.True(Harness.Until(TalnovoWebView.talnovoWebView.IsLoaded, 400));
		Assert.Equal("Cannot resolve destination host", error);
	}

	[Theory]
	[InlineData("load_game?current_highscore=7&fundraiser_url=https://fund.example&game_data=", SceneHandler.Task.LoadGame)]
	[InlineData("run_contest?contest_data=c&game_id=5&game_data=", SceneHandler.Task.LoadGame)]
	[InlineData("load_pack?slug=farm", SceneHandler.Task.LoadPack)]
	[InlineData("load_savegame?ID=", SceneHandler.Task.LoadSavegame)]
	[InlineData("load_empty_scene", SceneHandler.Task.LoadMainMenu)]
	public void SceneMessagesSetTheTaskAndReloadTheScene(string message, SceneHandler.Task task)
	{
		Game first = Harness.Start();
		// A save named s1 is written so that load_savegame has a file to find.
		SaveGame save = first.saveGameController.CreateNewSaveGame("s1");
		File.WriteAllText(first.saveGameController.saveGamePath + "/s1.txt", JsonUtility.ToJson(save));
		string gameData = "{\"ID\":101,\"title\":\"Bird Barricade\",\"author\":\"alice\",\"author_id\":1,\"scene_data\":\"" + JsonUtility.ToJson(save).Replace("\"", "\\\"") + "\"}";
		// Messages ending in game_data= get URL-escaped game JSON, with the save embedded as an
		// escaped string. Messages ending in ID= get s1, and the rest are sent as given.
		Web.ReceiveMessage("uniwebview://" + message + (message.EndsWith("game_data=") ? Uri.EscapeDataString(gameData) : message.EndsWith("ID=") ? "s1" : ""));
		Assert.True(Harness.Until(() => Game.game != first && Game.game.isInitialized));
		// Each message must leave SceneHandler holding its task after the reload, and game loads
		// must keep the page's game id 101.
		Assert.Equal(task, SceneHandler.sceneHandler.GetTask());
		if (task == SceneHandler.Task.LoadGame)
			Assert.Equal(101, TalnovoWebView.talnovoWebView.GetCurrentGameId());
		if (message.StartsWith("load_game"))
		{
			DonateButton donate = Game.game.gui.guiPlay.guiVictory.donateButton;
			// OpenURL is called twice. The first expected URL is the fundraiser from the message,
			// and the second is a different fixed address. Only the last two opened URLs are
			// compared.
			donate.OpenURL();
			donate.OpenURL();
			Assert.Equal(new[] { "https://fund.example", "https://rednoseday.org" }, Application.openedUrls.Skip(Application.openedUrls.Count - 2));
		}
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void InPlaceMessagesDoWhatTheirBranchSays()
	{
		Game game = Harness.Start();
		// Visibility is forced on so that hide_webview has something to turn off.
		Web.isVisible = true;
		Js("hide_webview");
		Assert.False(Web.isVisible);
		Js("continue_build");
		Assert.Equal(GuiSubState.editorActive, game.gui.guiSubState);
		Js("continue_game");
		Assert.Equal(GuiSubState.playPlay, game.gui.guiSubState);
		// check_game_like answers true before game_liked_callback and false after it, for the same
		// game id.
		Assert.EndsWith("unityLikeCheckCallback(true)", Js("check_game_like?game_id=4242"));
		Js("game_liked_callback");
		Assert.EndsWith("unityLikeCheckCallback(false)", Js("check_game_like?game_id=4242"));
		// A cached bundle entry is added so that clean_cache can be seen to empty the cache and
		// answer cleanCacheComplete.
		Caching.cachedVersions.Add("bundle#61");
		Assert.Equal("Talnovo.app.profileSettings.cleanCacheComplete()", Js("clean_cache"));
		Assert.Empty(Caching.cachedVersions);
		Js("load_elements?elements={\"elements\":[\"x_bird\"]}");
		// 30 frames let element loading finish before loadElementsComplete is expected as the
		// latest script.
		Engine.Frames(30);
		Assert.Equal("Talnovo.app.collection.loadElementsComplete()", Web.evaluatedJavaScript.Last());
		// These two messages are only sent, and the exception check at the end is their sole test.
		Js("remove_all_game_elements");
		Js("stop_build_session_recording");

		string path = game.saveGameController.saveGamePath;
		File.WriteAllText(path + "/s1.txt", JsonUtility.ToJson(game.saveGameController.CreateNewSaveGame("s1")));
		// A three-byte thumbnail beside s1.txt must make get_savegames send the Base64 form of
		// those bytes.
		File.WriteAllBytes(path + "/s1.jpg", new byte[] { 1, 2, 3 });
		Js("get_savegames");
		Engine.Frames(2);
		Assert.Contains("AQID", Web.evaluatedJavaScript.Last());
		Js("upload_screenshot?screenshot_path=s1");
		Engine.Frames(2);
		Assert.Matches(@"^Talnovo\.app\.shareGameController\.screenshotUploadCallback\(\d+\)$", Web.evaluatedJavaScript.Last());
		// A screenshot path that leaves the save folder through '..' must not be acted on. This is
		// checked by the count of evaluated scripts staying the same.
		int calls = Web.evaluatedJavaScript.Count;
		File.WriteAllBytes(path + "/../outside.jpg", new byte[] { 1 });
		Js("upload_screenshot?screenshot_path=..%2Foutside");
		Assert.Equal(calls, Web.evaluatedJavaScript.Count);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ConnectionCheckOfflineShowsTheToastAndRetryLoadsOnceTheServerIsUp()
	{
		Game game = Harness.Start(online: false);
		InternetConnectionToastMessage toast = TalnovoWebView.talnovoWebView.internetConnectionToastMessage;
		// An offline start makes the connection coroutine fail, so the toast shows its error panel
		// and not its loading panel.
		game.gui.StartCoroutine("CheckInternetConnection", Game.checkConnectionUrl);
		Engine.Frames(2);
		Assert.False(game.gui.hasInternetConnection);
		Assert.True(toast.gameObject.activeSelf && toast.errorPanel.activeSelf && !toast.loadingPanel.activeSelf);
		// Setting the server URL before the retry lets the retry succeed. The loading text shows
		// at once, the toast hides once the page loads, and a new check then reports a connection.
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", Harness.ServerUrl);
		toast.retryButton.onClick.Invoke();
		Assert.True(toast.loadingText.gameObject.activeSelf);
		Assert.True(Harness.Until(TalnovoWebView.talnovoWebView.IsLoaded, 400));
		Assert.False(toast.gameObject.activeSelf);
		game.gui.StartCoroutine("CheckInternetConnection", Game.checkConnectionUrl);
		Engine.Frames(2);
		Assert.True(game.gui.hasInternetConnection);
	}

	[Fact]
	public void LocalisationFollowsTheSystemLanguageOrTheKeptOne()
	{
		// The system language is set before start, so German text shows first.
		Application.systemLanguage = SystemLanguage.German;
		Game first = Harness.Start();
		Assert.Equal("Baue dein eigenes Spiel", first.gui.localizedTexts[0].text.text);
		// The English preference is stored before the reload while the system language is still
		// German, so the English text after the reload comes from the kept choice.
		PlayerPrefs.SetString("LocalizedLanguage", "English");
		Web.ReceiveMessage("uniwebview://load_empty_scene");
		Assert.True(Harness.Until(() => Game.game != first && Game.game.isInitialized));
		Application.systemLanguage = SystemLanguage.English;
		Assert.Equal("Build your game", Game.game.gui.localizedTexts[0].text.text);
	}

	[Fact]
	public void TurningTheDeviceReachesTheCallbacksAndResizesTheLayout()
	{
		// Starting in landscape makes the switch to portrait a real change. Tablet sizes are set
		// on the hint line, the grid and the cover so each layout can be checked after the turn.
		Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
		Game game = Harness.Start();
		var seen = new System.Collections.Generic.List<Game.DeviceOrientationState>();
		game.onOrientationChangeCallbacks.Add(seen.Add);
		game.gui.loadingOverlay.StartLoading();
		ResponsiveLayoutElement element = game.gui.loadingOverlay.hintsGrid.lineHolder;
		element.minDimensionsTabletPortrait = new Vector2(300, 400);
		element.minDimensionsTabletLandscape = new Vector2(500, 200);
		ResponsiveColumn column = game.gui.guiScenes.profile.loggedInColumn;
		AspectRatioController cover = game.gui.newsPopup.coverImage;
		game.gui.newsPopup.gameObject.SetActive(true);
		// An 800x400 sprite at a width of 400 gives the expected preferred height of 200,
		// following the image's 2:1 aspect.
		cover.image.sprite = Sprite.Create(new Texture2D(800, 400), new Rect(0, 0, 800, 400), Vector2.zero);
		cover.rect.sizeDelta = new Vector2(400, 0);
		FeaturedGames featured = new GameObject("FeaturedGames").AddComponent<FeaturedGames>();
		featured.responsiveGrid = featured.gameObject.AddComponent<ResponsiveGrid>();
		featured.responsiveGrid.gridLayoutGroup = featured.gameObject.AddComponent<GridLayoutGroup>();
		featured.responsiveGrid.tabletPortraitGridSize = new Vector2(100, 150);
		featured.responsiveGrid.tabletLandscapeGridSize = new Vector2(200, 120);
		featured.Initialization(game);
		Input.deviceOrientation = DeviceOrientation.Portrait;
		Engine.Frames(3);
		Assert.Equal(200, cover.layoutElement.preferredHeight);
		Assert.Equal(new Vector2(100, 150), featured.responsiveGrid.gridLayoutGroup.cellSize);
		Assert.Equal(new[] { Game.DeviceOrientationState.Portrait }, seen);
		Assert.Equal(400, element.GetComponent<LayoutElement>().minHeight);
		// The logged-in column's right anchor must be 0.5 in portrait and 0.7 in landscape.
		Assert.Equal(0.5f, column.rectTransform.anchorMax.x);
		// FaceUp in between must not fire a callback, so only Portrait and then Landscape are
		// recorded.
		Input.deviceOrientation = DeviceOrientation.FaceUp;
		Engine.Frames(2);
		Input.deviceOrientation = DeviceOrientation.LandscapeRight;
		Engine.Frames(3);
		Assert.Equal(new[] { Game.DeviceOrientationState.Portrait, Game.DeviceOrientationState.Landscape }, seen);
		Assert.Equal(200, element.GetComponent<LayoutElement>().minHeight);
		Assert.Equal(0.7f, column.rectTransform.anchorMax.x);
		Assert.Equal(new Vector2(200, 120), featured.responsiveGrid.gridLayoutGroup.cellSize);
		Input.deviceOrientation = DeviceOrientation.Unknown;
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void SettingsCapTheFrameRateAndTheSettingsPanelOpens()
	{
		// Clearing the frame-rate cap first shows that startup itself sets it to 60.
		Application.targetFrameRate = -1;
		Game game = Harness.Start();
		Assert.Equal(60, Application.targetFrameRate);
		// Switch index 5 must open the settings panel. The cache-clear button is checked only for
		// not throwing.
		game.gui.mainMenuHeader.mainMenuPanelSwitches[5].button.onClick.Invoke();
		Assert.Same(game.gui.guiScenes.settings, game.gui.mainMenuHeader.activePanel);
		game.gui.guiScenes.settings.clearAssetBundleCacheButton.button.onClick.Invoke();
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void NavigationGoesToThePanelSceneOrUrlItNames()
	{
		Game first = Harness.Start();
		MainMenuPanels menu = first.gui.mainMenuHeader;
		menu.mainMenuPanelSwitches[3].button.onClick.Invoke();
		Assert.Same(first.gui.guiScenes.community, menu.activePanel);
		// Switch 3 opens the community panel. The two overlay actions must open a mail link and a
		// group page, compared as the last two opened URLs.
		first.gui.communityOverlay.PressedTextUs();
		first.gui.communityOverlay.PressedGoToCommunity();
		Assert.Equal(new[] { "mailto:hello@gamestudio.example", "https://www.facebook.com/groups/000000000000000/" }, Application.openedUrls.Skip(Application.openedUrls.Count - 2));
		// Exit must request that the app quit. The flag is reset afterwards, before the test
		// continues.
		new GameObject("Exit").AddComponent<CreatorExitButton>().Exit();
		Assert.True(Engine.QuitRequested);
		Engine.QuitRequested = false;

		Web.ReceiveMessage("uniwebview://load_pack?slug=farm");
		Assert.True(Harness.Until(() => Game.game != first && Game.game.isInitialized && Game.game.gui.guiSubState == GuiSubState.editorActive, 900));
		Game editor = Game.game;
		// From the editor scene, switch 4 reloads the scene and lands on the profile panel. The
		// channel back button then reloads with the main-menu task.
		editor.gui.mainMenuHeader.mainMenuPanelSwitches[4].button.onClick.Invoke();
		Assert.True(Harness.Until(() => Game.game != editor && Game.game.isInitialized));
		Engine.Frames(2);
		Game second = Game.game;
		Assert.Same(second.gui.guiScenes.profile, second.gui.mainMenuHeader.activePanel);
		second.gui.brandChannel.backButton.button.onClick.Invoke();
		Assert.True(Harness.Until(() => Game.game != second && Game.game.isInitialized));
		Assert.Equal(SceneHandler.Task.LoadMainMenu, SceneHandler.sceneHandler.GetTask());
		Assert.Empty(Engine.Exceptions);
	}
	[Fact]
	public void InGameMenuExitPageButtonsAndChannelLinksGoWhereTheyName()
	{
		Game first = Harness.Start();
		ExitToMainMenuButton exit = first.gui.guiEditor.exitToMainMenuButton;
		exit.inGameMenu.gameObject.SetActive(true);
		// With the in-game menu shown, the exit button must close it.
		exit.button.onClick.Invoke();
		Assert.False(exit.inGameMenu.gameObject.activeSelf);

		Community community = first.gui.guiScenes.community;
		PreviousButton previous = new GameObject("Previous").AddComponent<PreviousButton>();
		NextButton next = new GameObject("Next").AddComponent<NextButton>();
		// The community page buttons are built by hand: each gets a Button wired to its OnClick,
		// the get_all_scenes action and the newest-games holder.
		foreach (CommunityNavButton page in new CommunityNavButton[] { previous, next })
		{
			page.button = page.gameObject.AddComponent<Button>();
			page.button.onClick.AddListener(page.OnClick);
			page.postFormAction = "get_all_scenes";
			page.buttonsHolder = community.newestGameHolders;
		}
		previous.Initialization(first);
		next.Initialization(first);
		previous.button.onClick.Invoke();
		Engine.Frames(5);
		// After previous, the offset must be 10 with no scene buttons, and after next it must be 0
		// with some loaded.
		Assert.Equal(10, community.currentLoadGamesOffset);
		Assert.Empty(community.newestGameHolders.GetComponentsInChildren<GameSceneButton>(true));
		next.button.onClick.Invoke();
		Engine.Frames(5);
		Assert.Equal(0, community.currentLoadGamesOffset);
		Assert.NotEmpty(community.newestGameHolders.GetComponentsInChildren<GameSceneButton>(true));

		first.gui.guiScenes.home.channelList.channelContentItems[0].button.onClick.Invoke();
		Assert.True(Harness.Until(() => Game.game != first && Game.game.isInitialized));
		Engine.Frames(2);
		NavMenu nav = Game.game.gui.brandChannel.navMenu;
		// Nav button 1 opens the about panel. Its link button is awaited because its items arrive
		// after the click, and the link must open the channel's page.
		nav.navMenuButtons[1].button.onClick.Invoke();
		AboutContentPanel about = (AboutContentPanel)nav.GetCurrentContentpanel();
		Assert.True(Harness.Until(() => about.itemHolder.GetComponentInChildren<LinkButton>() != null));
		about.itemHolder.GetComponentInChildren<LinkButton>().button.onClick.Invoke();
		Assert.Equal("https://game.example/channels/feathers/", Application.lastOpenedUrl);
		Assert.Empty(Engine.Exceptions);
	}
}
