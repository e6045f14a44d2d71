/*
 * Fills three scrollable lists of game buttons (featured, newest and most popular) from a remote
 * scene API. LoadPanel starts LoadGamesRoutine, which starts one GetGamesFromServer coroutine per
 * list on the game object, first stopping that list's earlier run. Each fetch checks connectivity
 * and posts the page size and offset. It then stores the list's total count and adds one button
 * per usable scene, one per frame. Last, it calls a callback that stops that list's loading
 * indicator. UnloadPanel stops all four stored coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Community : MainMenuPanel {

  public RectTransform featuredGamesHolder;
  public RectTransform newestGameHolders;
  public RectTransform mostPopularGamesHolder;
  public GameSceneButton gameButtonTemplate;

  /// <summary>
  /// Coroutine handles are kept so that a reload, or UnloadPanel, can stop the run still in
  /// progress for the same list.
  /// </summary>
  private IEnumerator loadFeaturedGamesRoutine;
  private IEnumerator loadNewestGamesRoutine;
  private IEnumerator loadMostPopularGamesRoutine;
  private IEnumerator loadGamesRoutine;

  /// <summary>
  /// Sent to the server as the value of the action field, so it sets how many scenes each request
  /// asks for.
  /// </summary>
  public int scenesPerPage = 10;
  /// <summary>
  /// These three totals start at 10 and are overwritten with the server's scenesCount after each
  /// successful fetch of the matching list.
  /// </summary>
  public int totalFeaturedScenesCount = 10;
  public int totalNewestScenesCount = 10;
  public int totalMostPopularScenesCount = 10;

  public LoadingHolder featuredLoadingHolder;
  public LoadingHolder newestLoadingHolder;
  public LoadingHolder mostPopularLoadingHolder;

  public ScrollRect featuredScrollRect;
  public ScrollRect newestScrollRect;
  public ScrollRect mostPopularScrollRect;

  public int currentLoadGamesOffset = 0;

  public NavButtonsHolder[] navButtonsHolders;

  public override void Initialization(Game game) {
    base.Initialization(game);

    this.featuredLoadingHolder.Initialization(game);
    this.newestLoadingHolder.Initialization(game);
    this.mostPopularLoadingHolder.Initialization(game);

    foreach (NavButtonsHolder navButtonsHolder in navButtonsHolders) {
      navButtonsHolder.Initialization(game);
    }
  }

  public override void LoadPanel() {
    // The offset goes back to 0 on every load, even when isLoaded skips the fetch below.
    this.currentLoadGamesOffset = 0;

    // A fetch only happens when the base panel is not yet loaded. Calling with no arguments means
    // offset 0 and all three lists.
    if (!this.isLoaded) {
      if (loadGamesRoutine != null) {
        game.StopCoroutine(loadGamesRoutine);
      }
      loadGamesRoutine = LoadGamesRoutine();
      game.StartCoroutine(loadGamesRoutine);
    }

    base.LoadPanel();
  }

  /// <summary>
  /// An empty or null action refreshes all three lists. A known action refreshes only its list, so
  /// "get_all_scenes" touches just the newest list. Any other string starts nothing.
  /// </summary>
  public IEnumerator LoadGamesRoutine(int offset = 0, string action = null) {
    if (action == "get_all_featured_scenes" || string.IsNullOrEmpty(action)) {
      featuredLoadingHolder.StartLoading();
      if (loadFeaturedGamesRoutine != null) {
        game.StopCoroutine(loadFeaturedGamesRoutine);
      }
      loadFeaturedGamesRoutine = GetGamesFromServer("get_all_featured_scenes", featuredGamesHolder, featuredScrollRect, offset, () => {
        featuredLoadingHolder.StopLoading();
      });
      game.StartCoroutine(loadFeaturedGamesRoutine);
    }
    if (action == "get_all_scenes" || string.IsNullOrEmpty(action)) {
      newestLoadingHolder.StartLoading();
      if (loadNewestGamesRoutine != null) {
        game.StopCoroutine(loadNewestGamesRoutine);
      }
      loadNewestGamesRoutine = GetGamesFromServer("get_all_scenes", this.newestGameHolders, newestScrollRect, offset, () => {
        newestLoadingHolder.StopLoading();
      });
      game.StartCoroutine(loadNewestGamesRoutine);
    }
    if (action == "get_most_popular_scenes" || string.IsNullOrEmpty(action)) {
      mostPopularLoadingHolder.StartLoading();
      if (loadMostPopularGamesRoutine != null) {
        game.StopCoroutine(loadMostPopularGamesRoutine);
      }
      loadMostPopularGamesRoutine = GetGamesFromServer("get_most_popular_scenes", this.mostPopularGamesHolder, mostPopularScrollRect, offset, () => {
        mostPopularLoadingHolder.StopLoading();
      });
      game.StartCoroutine(loadMostPopularGamesRoutine);
    }

    // The routine ends at once. The list coroutines it started keep running on the game object.
    yield break;
  }

  /// <summary>
  /// The postFormParameter string is both the POST field name and the key that picks which total
  /// count to update. The default page is offset 0.
  /// </summary>
  public IEnumerator GetGamesFromServer(string postFormParameter, RectTransform buttonHolder, ScrollRect scrollRectToDrag, int offset = 0, _Callback callback = null) {
    // Waits for the GUI's connection check, started by name, before reading hasInternetConnection.
    yield return game.gui.StartCoroutine("CheckInternetConnection", Game.checkConnectionUrl);

    if (!game.gui.hasInternetConnection) {
      game.gui.alertOverlay.Reset().SetupForNotification().SetTitle("Couldn't connect to Talnovo!").SetMessage("Please check your internet connection and try again.").FadeIn(1f);
      yield break;
    }

    WWWForm form = new WWWForm();
    // With the default scenesPerPage this posts, for example, get_all_scenes=10 and
    // scenes_offset=0.
    form.AddField(postFormParameter, scenesPerPage);
    form.AddField("scenes_offset", offset);
    form.AddField("build_version", Game.assetBundleVersion);
    string url = "https://scenes.example/api/get-scenes/";
    // Only the StagingServer environment switches to the staging URL. Every other environment uses
    // the first URL.
    if (game.environment == Game.DevelopmentEnvironment.StagingServer) {
      url = "http://stage.scenes.example/api/get-scenes/";
    }
    WWW www = new WWW(url, form);
    yield return www;

    if (www.error != null) {
      yield break;
    }

    // The response text is read before Dispose, which frees the request.
    string response = www.text;
    if (Debug.isDebugBuild) {
      Debug.Log("[Server Response] " + response);
    }
    www.Dispose();
    www = null;

    ScenesWrapper scenesWrapper = JsonUtility.FromJson<ScenesWrapper>(response);
    switch (postFormParameter) {
      case "get_all_featured_scenes":
        this.totalFeaturedScenesCount = scenesWrapper.scenesCount;
        break;
      case "get_all_scenes":
        this.totalNewestScenesCount = scenesWrapper.scenesCount;
        break;
      case "get_most_popular_scenes":
        this.totalMostPopularScenesCount = scenesWrapper.scenesCount;
        break;
    }

    // Scenes without a scene string are skipped, and so are scenes whose asset bundle version is
    // higher than this build's.
    foreach (RemoteScene scene in scenesWrapper.scenes) {
      if (string.IsNullOrEmpty(scene.sceneString)) continue;
      SaveGame sceneSaveGame = Core.ConstructSavegameFromJson(scene.sceneString, scene, game);
      sceneSaveGame.blueprintDone = true;
      sceneSaveGame.useBlueprint = false;

      if (sceneSaveGame.assetBundleVersion > Game.assetBundleVersion) continue;

      GameSceneButton gameButton = null;
      gameButton = Instantiate(this.gameButtonTemplate);
      // The button stays non-interactable until its screenshot has loaded and the delegate below
      // turns it on.
      gameButton.button.interactable = false;
      gameButton.transform.SetParent(buttonHolder);
      gameButton.Initialization(game);
      gameButton.SetTitle(scene.title).SetDescription(scene.description).SetCreator(scene.creator).SetHighscore(scene.highscore);
      gameButton.SetTitle(scene.title).SetDescription(scene.description).SetCreatorId(scene.creatorId);
      // The scale is reset because SetParent keeps world scale by default, which can leave a
      // non-unit local scale.
      gameButton.transform.localScale = new Vector3(1, 1, 1);
      
      // Each button can drag the panel-wide scroll rects plus the scroll rect of the list it
      // belongs to.
      List<ScrollRect> combinedScrollRects = new List<ScrollRect>();
      combinedScrollRects.AddRange(this.scrollRectsToDrag);
      combinedScrollRects.Add(scrollRectToDrag);
      gameButton.scrollRects = combinedScrollRects.ToArray();

      gameButton.SetPostId(scene.scenePostId);
      gameButton.SetLikes(scene.likes).SetPlays(scene.plays);
      // The likes and plays labels are hidden when their count is zero.
      if (scene.likes == 0) {
        gameButton.likesLabel.Hide();
      }
      if (scene.plays == 0) {
        gameButton.playsLabel.Hide();
      }
      gameButton.LoadRemoteScreenshot(scene.screenshotUrl, sceneSaveGame, delegate {
        gameButton.button.interactable = true;
      });

      this.sceneButtons.Add(gameButton);
      // Yielding after each button spreads the creation of a page over several frames.
      yield return null;
    }
    if (callback != null) {
      callback();
    }
  }

  /// <summary>
  /// Stops the top-level routine and each list's fetch before the base unload runs.
  /// </summary>
  public override void UnloadPanel() {
    if (loadGamesRoutine != null) {
      game.StopCoroutine(loadGamesRoutine);
    }
    if (loadFeaturedGamesRoutine != null) {
      game.StopCoroutine(loadFeaturedGamesRoutine);
    }
    if (loadNewestGamesRoutine != null) {
      game.StopCoroutine(loadNewestGamesRoutine);
    }
    if (loadMostPopularGamesRoutine != null) {
      game.StopCoroutine(loadMostPopularGamesRoutine);
    }
    base.UnloadPanel();
  }

  /// <summary>
  /// Completion callback that GetGamesFromServer runs after the last scene has been processed.
  /// </summary>
  public delegate void _Callback();
}
