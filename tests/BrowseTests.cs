/*
 * Drives the started game through its browse and social screens and checks what they show against
 * the test server's own answers. Most tests start with Harness.Start, press controls by invoking
 * their onClick handlers, let replies arrive with Engine.Frames or Harness.Until, then compare the
 * UI with data fetched directly through Harness.Post. The three list helpers turn UI items into
 * arrays of strings, so one assertion checks both content and order. Most tests end by asserting
 * Engine.Exceptions is empty, which catches anything that threw during the frames they ran.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Browse and social: each job from the start of the "Talnovo" scene.
public class BrowseTests
{
	/// <summary>
	/// Titles in list order, so a comparison with an expected array also checks the order.
	/// </summary>
	static string[] Titles(IEnumerable<ChannelContentItem> items)
	{
		return items.Select(i => i.title.text).ToArray();
	}

	/// <summary>
	/// Includes inactive children, so hidden buttons are counted too; each becomes
	/// "title|creator|likes", the same shape the community test builds from the server's scenes.
	/// </summary>
	static string[] Buttons(RectTransform holder)
	{
		return holder.GetComponentsInChildren<GameSceneButton>(true).Select(b => b.title.text + "|" + b.creator + "|" + b.likesLabel.text.text).ToArray();
	}

	/// <summary>
	/// One "text|author" string per comment row, inactive rows included, in hierarchy order.
	/// </summary>
	static string[] Rows(Comments comments)
	{
		return comments.commentsHolder.GetComponentsInChildren<Comment>(true).Select(c => c.comment.text + "|" + c.author.text).ToArray();
	}


	/// <summary>
	/// Reads the account straight from the server by its long-term token, so values compare against
	/// the server and not against the game's cached user.
	/// </summary>
	static UserData ServerUser(string token)
	{
		return JsonUtility.FromJson<UserData>(Harness.Post("/account/authenticate/", "long_term_token", token));
	}

	/// <summary>
	/// Fills the login form with field 0 as email and field 1 as password, then gives the reply
	/// five frames. It returns the same game so a call can wrap Harness.Start.
	/// </summary>
	static Game LogIn(Game game, string email, string password)
	{
		game.gui.guiScenes.profile.triggerLoginButton.button.onClick.Invoke();
		game.gui.login.postFormInputFields[0].inputField.text = email;
		game.gui.login.postFormInputFields[1].inputField.text = password;
		game.gui.login.submitButton.onClick.Invoke();
		Engine.Frames(5);
		return game;
	}

	[Fact]
	public void LandingPageShowsTheServersChannelsAndNewestGames()
	{
		GUILandingPanel home = Harness.Start().gui.guiScenes.home;
		Assert.Equal(new[] { "Feathers & Friends" }, Titles(home.channelList.channelContentItems));
		Assert.Equal("Birds and friends", ((FrontpageLoadChannel)home.channelList.channelContentItems[0]).description.text);
		Assert.Equal(new[] { "Dino Valley", "Forest Fortress", "Bird Barricade" }, Titles(home.newestGames.channelContentItems));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void CommunityListsFeaturedNewestAndMostPopularInTheServersOrder()
	{
		Game game = Harness.Start();
		// Header switch 3 opens the community panel; ten frames let its three requests return.
		game.gui.mainMenuHeader.mainMenuPanelSwitches[3].button.onClick.Invoke();
		Engine.Frames(10);
		Community community = game.gui.guiScenes.community;
		RectTransform[] holders = { community.featuredGamesHolder, community.newestGameHolders, community.mostPopularGamesHolder };
		string[] keys = { "get_all_featured_scenes", "get_all_scenes", "get_most_popular_scenes" };
		for (int i = 0; i < 3; i++)
		{
			// The test asks the server for the same list the panel requests, so holder i is
			// checked against keys[i] in the server's order.
			RemoteScene[] scenes = JsonUtility.FromJson<ScenesWrapper>(Harness.Post("/api/get-scenes/", keys[i], "10", "build_version", "62")).scenes;
			Assert.NotEmpty(scenes);
			Assert.Equal(scenes.Select(s => s.title + "|" + s.creator + "|" + s.likes), Buttons(holders[i]));
		}
		// A non-null sprite on the first featured button shows its image was loaded as well as its
		// text.
		Assert.NotNull(community.featuredGamesHolder.GetComponentInChildren<GameSceneButton>().image.sprite);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void CommunityOfflineShowsTheConnectionAlertAndNoButtons()
	{
		Game game = Harness.Start(online: false);
		game.gui.mainMenuHeader.mainMenuPanelSwitches[3].button.onClick.Invoke();
		Engine.Frames(10);
		// Started offline, opening the community panel raises the connection alert, and no scene
		// button is created, not even an inactive one.
		Assert.Equal("Couldn't connect to Talnovo!", game.gui.alertOverlay.title.text);
		Assert.Empty(game.gui.guiScenes.community.GetComponentsInChildren<GameSceneButton>(true));
	}

	[Fact]
	public void OpeningAChannelShowsItsGamesPacksAndAboutText()
	{
		Game first = Harness.Start();
		first.gui.guiScenes.home.channelList.channelContentItems[0].button.onClick.Invoke();
		// A channel button loads a new scene, which replaces Game.game; the wait ends once the new
		// instance reports it is initialized.
		Assert.True(Harness.Until(() => Game.game != first && Game.game.isInitialized));
		BrandChannel channel = Game.game.gui.brandChannel;
		Engine.Frames(2);
		// Two other sections are opened before the asserts, so their lists and about text are
		// filled by the time they are read.
		channel.navMenu.navMenuButtons[1].OnClick();
		channel.navMenu.navMenuButtons[2].OnClick();
		Engine.Frames(5);
		Assert.True(channel.isLoaded);
		Assert.Equal("Feathers & Friends", channel.title.text);
		Assert.Equal(new[] { "Bird Barricade", "Dino Valley" }, Titles(channel.GetComponentInChildren<ChannelGames>(true).newestGames.channelContentItems));
		// Only active pack items count, since the section can hold inactive ones.
		Assert.Equal(new[] { "Farm" }, Titles(channel.GetComponentInChildren<ChannelPacks>(true).allPacks.channelContentItems.Where(i => i.gameObject.activeSelf)));
		Assert.Equal("A channel for bird games.", channel.GetComponentInChildren<AboutContentPanel>(true).aboutText.text);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ASectionLeftWhileTheChannelIsFetchedFillsWhenOpenedAgain()
	{
		Game first = Harness.Start();
		// What a channel button does: the channel by its id, its metadata fetched in the new scene.
		SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadChannel);
		PersistentSceneData.persistentSceneData.SetChannelId(0);
		SceneHandler.sceneHandler.CallSceneHandler();
		Assert.True(Harness.Until(() => Game.game != first && Game.game.isInitialized));
		BrandChannel channel = Game.game.gui.brandChannel;
		// Right after the new scene starts, the channel's metadata is still being fetched, so the
		// section switches below happen before loading ends.
		Assert.False(channel.isLoaded);
		// Section 1 is opened and left while loading; after load it is opened again and must show
		// its content, not stay empty.
		channel.navMenu.navMenuButtons[1].OnClick();
		channel.navMenu.navMenuButtons[0].OnClick();
		Assert.True(Harness.Until(() => channel.isLoaded));
		channel.navMenu.navMenuButtons[1].OnClick();
		Engine.Frames(2);
		Assert.Equal(new[] { "Bird Barricade", "Dino Valley" }, Titles(channel.GetComponentInChildren<ChannelGames>(true).newestGames.channelContentItems));
		Assert.Equal("A channel for bird games.", channel.GetComponentInChildren<AboutContentPanel>(true).aboutText.text);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void APostedCommentAppearsOnReloadAndAnEmptyOneIsNotSent()
	{
		Game game = LogIn(Harness.Start(), "bob@mail.example", "bob-pass");
		game.gui.guiScenes.singleGamePanel.SetPostId(103).Show();
		Comments comments = game.gui.guiScenes.singleGamePanel.GetComponentInChildren<Comments>();
		comments.Initialization(game);
		comments.ShowComments(103);
		Engine.Frames(3);
		string[] before = Rows(comments);
		// The first submit has an empty field and must send nothing. The final list is expected to
		// differ from before by exactly one row.
		comments.commentForm.submitButton.onClick.Invoke();
		comments.commentForm.commentField.inputField.text = "Nice valley";
		comments.commentForm.submitButton.onClick.Invoke();
		Engine.Frames(3);
		comments.ShowComments(103);
		Engine.Frames(3);
		// The posted comment shows only after ShowComments fetches the list again, as the last row
		// with the logged-in user's name.
		Assert.Equal(before.Concat(new[] { "Nice valley|bob" }), Rows(comments));
		// Two requests in the same frame: the rows left must belong to post 101, with nothing from
		// post 103.
		comments.ShowComments(103);
		comments.ShowComments(101);
		Engine.Frames(3);
		Assert.DoesNotContain("Nice valley|bob", Rows(comments));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ALikeIsStoredCountedAndPaysTheCreatorButIsSentOnlyOnce()
	{
		Game game = Harness.Start();
		// The creator's build poinz are read from the server before the like, as the baseline for
		// the payout.
		int poinz = ServerUser("bob-long-term-token").poinzBuild;
		game.gui.guiScenes.singleGamePanel.Show();
		LikeButton like = game.gui.guiScenes.singleGamePanel.GetComponentInChildren<LikeButton>();
		like.Initialization(game);
		like.SetPostId(102).SetCreatorName("bob").SetCreatorId(2);
		like.button.onClick.Invoke();
		Engine.Frames(3);
		string likes = like.buttonLabel.text.text;
		// A second click on the same post must not send another like.
		like.button.onClick.Invoke();
		Engine.Frames(3);
		// The liked scene ids are stored in PlayerPrefs as JSON and hold 102 once despite two
		// clicks.
		Assert.Equal("{\"sceneIds\":[102]}", PlayerPrefs.GetString("likes"));
		// The label shows the like count the server reports for scene 102.
		Assert.Equal(Harness.Post("/api/like-scene/", "scene_id", "102", "get_likes", "1"), likes);
		// Exactly one payout of 100 after two clicks shows the second click reached the server
		// with nothing.
		Assert.Equal(poinz + 100, ServerUser("bob-long-term-token").poinzBuild);
	}

	[Fact]
	public void TheMainMenuLeaderboardsShowTheServersTopBuildersAndPlayers()
	{
		GUIScenes scenes = Harness.Start().gui.guiScenes;
		foreach (Leaderboard board in new[] { scenes.buildLeaderboard, scenes.playLeaderboard })
		{
			// The server is asked for as many names as the test expects the board to show.
			string[] top = JsonUtility.FromJson<LeaderboardUsers>(Harness.Post("/api/users/", "action", board == scenes.buildLeaderboard ? "get_build_leaderboard" : "get_play_leaderboard", "number", "3")).data;
			Assert.NotEmpty(top);
			// Positions are 1-based and put before the name: a first entry "x" must read "1x", the
			// second "2x" style.
			Assert.Equal(top.Select((name, i) => (i + 1) + name), board.listItemsHolder.GetComponentsInChildren<LeaderboardListItem>(true).Select(i => i.positionLabel.text + i.nameLabel.text));
		}
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void NewsShowsOnceAndNotAgainOnceSeen()
	{
		Game game = Harness.Start();
		NewsPopup news = game.gui.newsPopup;
		Assert.True(Harness.Until(() => news.gameObject.activeSelf, 200));
		Assert.Equal("Feather Frenzy is here", news.title.text.text);
		news.GetComponentInChildren<NewsPopupCancelButton>().button.onClick.Invoke();
		Engine.Frames(1);
		// A destroyed Unity object compares as false, so this checks that cancel destroyed the
		// popup.
		Assert.False(news);
		// The scene is loaded again without Harness.Start. The popup stays hidden only if the
		// record that the news was seen survives Engine.Reset.
		Engine.Reset();
		Scenes.Register();
		SceneManager.LoadScene("Talnovo");
		Engine.Frames(120);
		Assert.False(Game.game.gui.newsPopup.gameObject.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void CoinsAndPoinzChangeTheServersTotalsAndTheOverlayShowsTheAmount()
	{
		Game game = LogIn(Harness.Start(), "alice@mail.example", "alice-pass");
		UserData alice = ServerUser("alice-long-term-token");
		int bobCoins = ServerUser("bob-long-term-token").coins;
		CurrentUser.currentUser.UpdateRemoteCoins(5);
		CurrentUser.currentUser.UpdateRemotePoinz(7, CurrentUser.PoinzType.Play);
		// This one goes by user name and adds to another account than the logged-in one.
		game.users.AddCoinzToUser("bob", 3);
		Engine.Frames(3);
		// Every total is checked on the server against the value read before the changes.
		Assert.Equal(alice.coins + 5, ServerUser("alice-long-term-token").coins);
		Assert.Equal(alice.poinzPlay + 7, ServerUser("alice-long-term-token").poinzPlay);
		Assert.Equal(bobCoins + 3, ServerUser("bob-long-term-token").coins);
		game.assets.AddStyle(((GameObject)Resources.Load("X_Style_Blue")).GetComponent<X_Style>(), -1, false);
		game.gui.getPoinzOverlay.ShowAddedPoinzBig(7);
		Assert.Equal("+7", game.gui.getPoinzOverlay.poinzBig.label.text);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void StartUpGoesOnWithoutAPushIdAndAnOpenedPushRunsItsJavaScript()
	{
		Harness.Start();
		// Notifications are opened only after the web view reports it is loaded, since they run as
		// JavaScript in it.
		Assert.True(Harness.Until(() => TalnovoWebView.talnovoWebView.IsLoaded(), 600));
		OneSignal.OpenNotification("", new Dictionary<string, object> { { "action", "open_game" }, { "game_id", 101 } });
		OneSignal.OpenNotification("", new Dictionary<string, object> { { "action", "open_user" }, { "user_id", "2" } });
		Engine.Frames(2);
		// A numeric game_id of 101 and a string user_id of "2" both come out as bare numbers, as
		// openGame(101, null) and openUser(2, null), in the order they were opened.
		Assert.Equal(new[] { "Talnovo.app.openGame(101, null)", "Talnovo.app.openUser(2, null)" }, TalnovoWebView.talnovoWebView.webview.evaluatedJavaScript.Where(js => js.Contains(".open")));
		Assert.Empty(Engine.Exceptions);
	}
}
