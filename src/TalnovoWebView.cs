/*
 * Bridges a UniWebView page and the game: it keeps one static instance, checks connectivity before
 * loading the page, and answers the page's messages. Initialization must run first; it registers
 * the message and load handlers and starts CheckInternetConnection, which waits briefly for
 * OneSignal subscription data before calling Load. OnReceivedMessage dispatches on message.path to
 * load games, packs, savegames and contests through SceneHandler, to toggle the webview, and to
 * reply by evaluating JavaScript on the page. Strings placed inside single-quoted JavaScript
 * literals go through EscapeForJavaScript first.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Requiring UniWebView means the GetComponent call in Initialization finds one on this object.
/// </summary>
[RequireComponent(typeof(UniWebView))]
public class TalnovoWebView : MonoBehaviour
{
	[HideInInspector]
	public Game game;
	
	/// <summary>
	/// Set by the first Initialization call; later instances return early, so this stays the first
	/// one registered.
	/// </summary>
	public static TalnovoWebView talnovoWebView;
	[HideInInspector]
	public UniWebView webview;
	
	/// <summary>
	/// Becomes true after the first load completes, whether or not it succeeded; IsLoaded and
	/// Loaded both report it.
	/// </summary>
	private bool isLoaded;
	/// <summary>
	/// The like list read or created by check_game_like, with a new ID appended;
	/// game_liked_callback writes it to PlayerPrefs, so it relies on a check having run first.
	/// </summary>
	private Likes globalLikes;
	public InternetConnectionToastMessage internetConnectionToastMessage;

	private int currentGameId;

	/// <summary>
	/// Stays null until connectivity is confirmed; get_info reads the OneSignal user ID from it.
	/// </summary>
	OSPermissionSubscriptionState permissionSubscriptionState;

	public void Initialization ()
	{
		// A repeated call, or a call on a second instance, returns here without touching the
		// webview.
		if (talnovoWebView)
			return;

		talnovoWebView = this;

		internetConnectionToastMessage.SetState(InternetConnectionToastMessage.State.Loading);
		internetConnectionToastMessage.gameObject.SetActive(true);

		// Kept across scene loads so the webview and its handlers survive them.
		DontDestroyOnLoad(gameObject);
		webview = GetComponent<UniWebView>();
		
		// Debug builds point the webview at the staging page instead of its configured URL.
		if(Debug.isDebugBuild)
		{
			webview.url = "https://backend.example/staging";
		}

		webview.OnReceivedMessage += OnReceivedMessage;
		webview.OnLoadComplete += Webview_OnLoadComplete;
		webview.backButtonEnable = false;

		if(internetConnectionToastMessage)
		{
			// Retry shows the loading text again and reruns the check; the text is hidden again at
			// the end of each check.
			internetConnectionToastMessage.retryButton.onClick.AddListener(() =>
		    {
				internetConnectionToastMessage.loadingText.gameObject.SetActive(true);

                CheckConnectionAndLoad();
		    });
		}

        CheckConnectionAndLoad();
	}

	public void CheckConnectionAndLoad()
	{
		// Each call starts a new, independent check; nothing stops an earlier check that is still
		// running.
		StartCoroutine(CheckInternetConnection());
	}

	IEnumerator CheckInternetConnection()
	{
		UnityEngine.Networking.UnityWebRequest www = null;
		if(Debug.isDebugBuild)
			www = UnityEngine.Networking.UnityWebRequest.Get("https://backend.example/staging");
		else
			www = UnityEngine.Networking.UnityWebRequest.Get("https://backend.example");

		yield return www.Send();
		// A non-null error leaves the page unloaded and shows the error toast with its retry
		// button.
		if (www.error != null)
		{
			internetConnectionToastMessage.SetState(InternetConnectionToastMessage.State.Error);
			internetConnectionToastMessage.gameObject.SetActive(true);
		}
		else
		{
			float timeoutCounter = 0;
			permissionSubscriptionState = OneSignal.GetPermissionSubscriptionState();
			// Each wait loop gives up after about five seconds of frame time, so the page still
			// loads when no subscription or user ID appears; at 60 fps that is about 300 frames
			// per loop.
			while (!permissionSubscriptionState.subscriptionStatus.subscribed && timeoutCounter < 5)
			{
				Debug.Log("[Notifications] Wait for permission subscription state...");
				timeoutCounter += Time.deltaTime;
				yield return null;
			}
			Debug.Log("[Notifications] Permission subscription state:" + permissionSubscriptionState.subscriptionStatus.subscribed);

            timeoutCounter = 0;
            while (string.IsNullOrEmpty(permissionSubscriptionState.subscriptionStatus.userId) && timeoutCounter < 5)
            {
                Debug.Log("[Notifications] Wait for user ID...");
                timeoutCounter += Time.deltaTime;
                yield return null;
            }
            Debug.Log("[Notifications] User ID:" + permissionSubscriptionState.subscriptionStatus.userId);

			webview.Load();
		}
        
        // The loading text stays visible for at least one second after the check, whether it
        // failed or succeeded.
        yield return new WaitForSeconds(1.0f);

        if (internetConnectionToastMessage && internetConnectionToastMessage.loadingText)
        {
            internetConnectionToastMessage.loadingText.gameObject.SetActive(false);
        }
	}

	/// <summary>
	/// Runs on any load result, including a failure reported through success or errorMessage; the
	/// toast is hidden and the view shown either way.
	/// </summary>
	void Webview_OnLoadComplete (UniWebView webView, bool success, string errorMessage)
	{
		internetConnectionToastMessage.gameObject.SetActive(false);

		Debug.Log("[Talnovo Webview] Is running in build, show webview.");
		webview.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
		isLoaded = true;
	}
	
	public bool IsLoaded ()
	{
		return isLoaded;
	}

    /// <summary>
    /// Serialized with JsonUtility for get_info; fields left unset keep these defaults in the JSON,
    /// such as an empty onesignalUserId before a user ID exists.
    /// </summary>
    [Serializable]
    public class TalnovoInfo
    {
        public bool developmentBuild = false;
		public int assetBundleVersion = -1;
        public string platform = string.Empty;
        public string channelSlug = string.Empty;
        public string onesignalUserId = string.Empty;
        public string deviceUniqueIdentifier = string.Empty;
    }
	
	void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
	{
		// Used to log, in the warning at the end, how long handling this message took.
		float timestampBeforeStartParsing = Time.realtimeSinceStartup;
		UnityEngine.Debug.Log("[Talnovo Webview] "+message.rawMessage);
		
        string gameDataJson         = string.Empty;
        GameData gameData           = null;
        int gameID                  = 0;
        string path                 = message.path;
        
        switch (path)
        {
        	case "load_game":
        		// game_data arrives URL-escaped and must be unescaped before it is parsed as JSON;
        		// int.Parse on current_highscore throws for a non-numeric value.
        		gameDataJson = WWW.UnEscapeURL(message.args["game_data"]);
                PersistentSceneData.persistentSceneData.currentHighscore = int.Parse(message.args["current_highscore"]);
                // The fundraiser URL is optional: any exception while reading it is caught and
                // logged, and the previous value stays in place.
                try
                {
                    PersistentSceneData.persistentSceneData.fundraiserUrl = message.args["fundraiser_url"];
                    UnityEngine.Debug.Log("[Talnovo Webview] Fundraiser URL: " + PersistentSceneData.persistentSceneData.fundraiserUrl);

                }
                catch
                {
                    UnityEngine.Debug.Log("[Talnovo Webview] No Fundraiser URL provided.");
                }
                
                UnityEngine.Debug.Log("[Talnovo Webview] Current highscore: "+PersistentSceneData.persistentSceneData.currentHighscore);
                gameData = JsonUtility.FromJson<GameData>(gameDataJson);
        		// Every SceneHandler setter runs before CallSceneHandler, so the handler is called
        		// with the full game state.
        		SetCurrentGameId(gameData.ID);
                SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadGame);
                SceneHandler.sceneHandler.SetSavegameString(gameData.scene_data);
                UnityEngine.Debug.Log(SceneHandler.sceneHandler.GetSavegame());
                UnityEngine.Debug.Log(gameData.scene_data);
                SceneHandler.sceneHandler.SetPostId(gameData.ID);
                SceneHandler.sceneHandler.SetTitle(gameData.title);
                SceneHandler.sceneHandler.SetDescription(gameData.description);
                SceneHandler.sceneHandler.SetCreator(gameData.author);
                SceneHandler.sceneHandler.SetHighscore(gameData.highscore);
                SceneHandler.sceneHandler.SetCreatorId(gameData.author_id);
                SceneHandler.sceneHandler.SetPlays(gameData.plays);
                SceneHandler.sceneHandler.CallSceneHandler();
        	break;
        	
        	case "remove_all_game_elements":
        		game.assets.RemoveAllAssets(false);
        	break;

            case "load_pack":
                string packSlug = message.args["slug"];
                UnityEngine.Debug.Log("[Pack Slug]: " + packSlug);
                UnityEngine.Debug.Log("[Load Pack]: 1");
                // The pack switch waits until the fader's fade-in finishes, then looks up the pack
                // by slug and hands it to SceneHandler as JSON.
                game.gui.fader.FadeIn(() =>
                {
                    UnityEngine.Debug.Log("[Load Pack]: 2");
                    Pack pack = game.GetPackBySlug(packSlug);
                    UnityEngine.Debug.Log(pack);
                    UnityEngine.Debug.Log("Pack: " + pack.slug);
                    PersistentSceneData.persistentSceneData.SetBasePack(pack.slug);
                    SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadPack);
                    SceneHandler.sceneHandler.SetPackString(JsonUtility.ToJson(pack));
                    SceneHandler.sceneHandler.CallSceneHandler();
                    UnityEngine.Debug.Log("Scene Handler called!");
                });
            break;

            case "load_elements":
                string jsonElements = message.args["elements"];
                UnityEngine.Debug.Log("[Load Elements]: " + jsonElements);
                CollectionGameElements gameElements = JsonUtility.FromJson<CollectionGameElements>(jsonElements);
                game.gui.collectionOverlay.LoadGameElements(gameElements);
            break;

        	case "hide_webview":
            	HideWebView();
        	break;
        		
            case "get_savegames":
                GetSavegames();
            break;

            case "continue_game":
                game.gui.ChangeSubState(GuiSubState.playPlay, false);
                game.StartCoroutine(game.gui.MeasurePlayDuration());
                HideWebView();
            break;

            case "continue_build":
                game.gui.ChangeSubState(GuiSubState.editorActive, false);
                HideWebView();
            break;

            case "upload_screenshot":
                string screenshotFilename = WWW.UnEscapeURL(message.args["screenshot_path"]);
                UnityEngine.Debug.Log("[Upload Screenshot]: " + screenshotFilename);

                // The file name comes from the page, so the built path is resolved and must stay
                // inside the savegame folder before it is read; a name like ../x resolves outside
                // and is ignored.
                string screenshotFilePath = game.saveGameController.saveGamePath + "/" + screenshotFilename + ".jpg";
                if (IsPathInsideFolder(game.saveGameController.saveGamePath, screenshotFilePath) && File.Exists(screenshotFilePath))
                {
                    UnityEngine.Debug.Log("[Upload Screenshot]: 1");
                    byte[] screenshotBytes = File.ReadAllBytes(screenshotFilePath);
                    // Runs on game as the coroutine host, not on this component.
                    game.StartCoroutine(UploadScreenshotRoutine(screenshotBytes, screenshotFilename));
                }
            break;

            case "get_info":
                TalnovoInfo info = new TalnovoInfo();
				info.assetBundleVersion = Game.assetBundleVersion;
                info.platform = Application.platform.ToString();
                info.deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;

                // The user ID is included only once OneSignal has provided one; otherwise the
                // empty default is sent.
                if (permissionSubscriptionState != null && !string.IsNullOrEmpty(permissionSubscriptionState.subscriptionStatus.userId))
                {
					info.onesignalUserId = permissionSubscriptionState.subscriptionStatus.userId;
				}

                if (game.customConfig != null)
                {
                    info.channelSlug = game.customConfig.slug;
                }

                if(Debug.isDebugBuild)
                {
                    info.developmentBuild = true;
                }

				// The JSON is escaped because it is embedded in a single-quoted JavaScript string
				// literal.
				webView.EvaluatingJavaScript("Talnovo.app.setInfo('" + EscapeForJavaScript(JsonUtility.ToJson(info)) + "')");
            break;
            
            case "load_savegame":
                string id = message.args["ID"];
                    
                // The savegame is serialized back to JSON and passed as the savegame string with
                // the LoadSavegame task.
                SaveGame saveGame = game.saveGameController.GetSaveGame(id);
                SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadSavegame);
                SceneHandler.sceneHandler.SetSavegameString(JsonUtility.ToJson(saveGame));
                SceneHandler.sceneHandler.CallSceneHandler();
            break;
                
            case "run_contest":
                string contestData = message.args["contest_data"];
                
                // Sets the contest flag, then loads the game the same way as load_game. The ID
                // from game_id is set first and then replaced by the ID inside game_data.
                PersistentSceneData.persistentSceneData.SetIsRunningContest(true);

                gameID = int.Parse(message.args["game_id"]);
                SetCurrentGameId(gameID);

                UnityEngine.Debug.Log("Run contest.");

                gameDataJson = WWW.UnEscapeURL(message.args["game_data"]);
                UnityEngine.Debug.Log("[Talnovo Webview]" + gameDataJson);
                gameData = JsonUtility.FromJson<GameData>(gameDataJson);
                SetCurrentGameId(gameData.ID);
                UnityEngine.Debug.Log(gameData.scene_data);
                SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadGame);
                SceneHandler.sceneHandler.SetSavegameString(gameData.scene_data);
                UnityEngine.Debug.Log(SceneHandler.sceneHandler.GetSavegame());
                UnityEngine.Debug.Log(gameData.scene_data);
                SceneHandler.sceneHandler.SetPostId(gameData.ID);
                SceneHandler.sceneHandler.SetTitle(gameData.title);
                SceneHandler.sceneHandler.SetDescription(gameData.description);
                SceneHandler.sceneHandler.SetCreator(gameData.author);
                SceneHandler.sceneHandler.SetHighscore(gameData.highscore);
                SceneHandler.sceneHandler.SetCreatorId(gameData.author_id);
                SceneHandler.sceneHandler.SetPlays(gameData.plays);
                SceneHandler.sceneHandler.CallSceneHandler();
            break;

            case "check_game_like":
                gameID = int.Parse(message.args["game_id"]);

                // Likes are read fresh from PlayerPrefs on each check, or start as a new empty set
                // when none are stored.
                if (PlayerPrefs.HasKey("likes"))
                {
                    globalLikes = JsonUtility.FromJson<Likes>(PlayerPrefs.GetString("likes"));
                }
                else
                {
                    globalLikes = new Likes();
                }

                // The reply tells the page whether this game is newly liked; the new ID stays in
                // memory only until game_liked_callback saves it.
                bool isNewLike = false;
                if (!globalLikes.sceneIds.Contains(gameID))
                {
                    isNewLike = true;
                    globalLikes.sceneIds.Add(gameID);
                }
                else
                {
                    UnityEngine.Debug.Log("Game has already been liked!");
                }
                    
                if (isNewLike)
                {
                    webview.EvaluatingJavaScript("Talnovo.app.openGameController.unityLikeCheckCallback(true)");
                }
                else
                {
                    webview.EvaluatingJavaScript("Talnovo.app.openGameController.unityLikeCheckCallback(false)");
                }
            break;

            case "game_liked_callback":
                PlayerPrefs.SetString("likes", JsonUtility.ToJson(globalLikes));
            break;
            
            case "clean_cache":
                // Clears Unity's cache, then notifies the page that the cache is clean.
                Caching.ClearCache();
                webview.EvaluatingJavaScript("Talnovo.app.profileSettings.cleanCacheComplete()");
            break;

            case "load_empty_scene":
                SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadMainMenu);
                SceneHandler.sceneHandler.CallSceneHandler();
            break;
            
            case "stop_build_session_recording":
                game.sessionController.StopUpdateBuildSessionIntervalRoutine();
            break;

            default:
            break;
        }
        
        UnityEngine.Debug.LogWarning("XXX TalnovoWebView.OnReceivedMessage(" + message.path + ") took " + (Time.realtimeSinceStartup - timestampBeforeStartParsing) + " seconds.");
	}
	
	private IEnumerator UploadScreenshotRoutine (byte[] screenshotBytes, string screenshotFilename)
	{
		UnityEngine.Debug.Log("[Upload Screenshot]: 2");
		UnityEngine.Debug.Log (screenshotFilename);
		WWWForm uploadForm = new WWWForm();
		// Sent as a multipart JPEG field together with an action field; the response body must be
		// the numeric screenshot ID.
		uploadForm.AddBinaryData("scene_screenshot", screenshotBytes, screenshotFilename + ".jpg", "image/jpeg");
		uploadForm.AddField("action", "upload_screenshot");

		UnityEngine.Networking.UnityWebRequest www = null;
		if(Debug.isDebugBuild)
			www = UnityEngine.Networking.UnityWebRequest.Post("https://backend.example/staging/api/upload-screenshot/", uploadForm);
		else
			www = UnityEngine.Networking.UnityWebRequest.Post("https://backend.example/api/upload-screenshot/", uploadForm);
		
		yield return www.Send();
		
		if (www.error == null)
		{
			UnityEngine.Debug.Log(www.downloadHandler.text);
			
			// int.Parse throws on a non-numeric body, which ends the coroutine before the page
			// callback runs.
			int screenshot_id = int.Parse(www.downloadHandler.text);

			webview.EvaluatingJavaScript("Talnovo.app.shareGameController.screenshotUploadCallback(" + screenshot_id.ToString() + ")");
			UnityEngine.Debug.Log(screenshot_id);
				
			UnityEngine.Debug.Log("[Upload Screenshot]: 3");
		}
		else
		{
			UnityEngine.Debug.Log("[Upload Screenshot]: An error occured: " + www.error);
		}
	}

    public void HideWebView()
    {
        // Slides out toward the bottom over 0.3 seconds; the completion callback does nothing.
        webview.Hide(true, UniWebViewTransitionEdge.Bottom, 0.3f, HideWebViewFinishAction);
    }

    public void HideWebViewFinishAction()
    {
        //do nothing
    }

    public void ShowWebView()
    {
        webview.Show(true, UniWebViewTransitionEdge.Bottom, 0.3f, null);
    }

    void OnApplicationQuit ()
    {
        
        // Unity's implicit bool is false for a destroyed or missing component, so the cache is
        // cleaned only when the webview still exists.
        if (webview)
        {
            webview.CleanCache();
        }
    }

    public bool Loaded()
    {
        return isLoaded;
    }
    
    [Serializable]
    public class ThumbnailArrayWrapper
    {
        public ThumbnailElement[] thumbnails;
    }

    public void ShareGame(SaveGame savegame, string screenshotFilename)
    {
        //get build thumbnails paths
        UnityEngine.Debug.Log("[Share Game]");
        UnityEngine.Debug.Log("[Share Game] Screenshots: "+ game.saveGameController.GetBuildScreenshotsArray());

        // JsonUtility can't serialize a bare array, so the thumbnails are wrapped in an object
        // with one field.
        string screenshotsJSON = JsonUtility.ToJson(new ThumbnailArrayWrapper() { thumbnails = game.saveGameController.GetBuildScreenshotsArray() });
        UnityEngine.Debug.Log("[Share Game] Screenshots JSON: " + screenshotsJSON);

		string platform = Application.platform.ToString();

        // Every string argument except the platform name is escaped, because each one sits inside
        // a single-quoted JavaScript literal.
        string saveGameJSFunction = "Talnovo.app.shareGame('" + EscapeForJavaScript(JsonUtility.ToJson(savegame)) + "','" + EscapeForJavaScript(screenshotFilename) + "','" + EscapeForJavaScript(savegame.basePack) + "','" + platform + "','" + EscapeForJavaScript(screenshotsJSON) + "')";
        UnityEngine.Debug.Log("[Share Game] " + saveGameJSFunction);
        ShowWebView();
        
        webview.EvaluatingJavaScript(saveGameJSFunction);
    }

    public void GetSavegames ()
	{
		game.StartCoroutine(GetSavegamesRoutine());
	}
	
	public IEnumerator GetSavegamesRoutine ()
	{
		UnityEngine.Debug.Log("Get savegames 1");
		// ReturnDataCoroutine runs the savegame loader on game and exposes its result when it
		// finishes; the cast requires that result to be a List<SaveGame>.
		var getSavegamesRoutine = new ReturnDataCoroutine (game, game.saveGameController.GetSaveGames ());
		yield return getSavegamesRoutine.coroutine;
		UnityEngine.Debug.Log("Get savegames 2");
			
		List<SaveGame> saveGames = (List<SaveGame>) getSavegamesRoutine.result;
		List<TalnovoWebviewSavegame> webviewSavegames = new List<TalnovoWebviewSavegame>();
			
		// The whole list is resent after each savegame is added, one per frame, so the page fills
		// in step by step; with three savegames it receives lists of 1, 2 and 3 entries.
		foreach (SaveGame savegame in saveGames)
		{
			string screenshotPath = Path.Combine (game.saveGameController.saveGamePath, savegame.screenshot + ".jpg");
			UnityEngine.Debug.LogError(screenshotPath);
			
			string base64String = string.Empty;
			// A screenshot missing on disk is sent as an empty base64 string.
			if (File.Exists(screenshotPath))
			{
				byte[] imageBytes = File.ReadAllBytes (screenshotPath);
				base64String = Convert.ToBase64String(imageBytes);
				imageBytes = null;
			}
				
			// The savegame file's last write time is the displayed time, formatted with this
			// pattern under the current culture.
			webviewSavegames.Add (new TalnovoWebviewSavegame (savegame.id, savegame.fileInfo.LastWriteTime.ToString("MM dd yyy, HH:mm:ss"), savegame.basePack, base64String));
			UnityEngine.Debug.Log("Image string: " + base64String);
			
			string jsCall = "Talnovo.app.savegamesController.updateSavegames('" + EscapeForJavaScript(JsonUtility.ToJson (new SavegameListWrapper (webviewSavegames))) + "')";
			webview.EvaluatingJavaScript(jsCall);
			UnityEngine.Debug.Log("JS Call: " + jsCall);
				
			base64String = string.Empty;
				
			yield return null;
		}
	}
	
	public void RegisterScore (float score)
	{
		UnityEngine.Debug.Log("Register score: "+score.ToString());
		// The score is inserted as a bare numeric argument, not as a quoted string.
		webview.EvaluatingJavaScript("Talnovo.app.openGameController.registerScore(" + score.ToString() + ")");
	}
	
	public void SetCurrentGameId (int currentGameId)
	{
		UnityEngine.Debug.Log("[Talnovo WebView] Set current game ID: " + currentGameId.ToString());
		this.currentGameId = currentGameId;
	}

	public int GetCurrentGameId ()
	{
		return currentGameId;
	}

	/// <summary>
	/// Both paths are normalized with GetFullPath, and the comparison is ordinal and
	/// case-sensitive. The trailing separator stops a sibling folder from matching: for folder
	/// /data/save, /data/save2/a.jpg fails because it does not start with /data/save/. Any
	/// exception from a malformed path counts as outside.
	/// </summary>
	private static bool IsPathInsideFolder (string folder, string filePath)
	{
		try
		{
			string fullFolder = Path.GetFullPath(folder + "/");
			string fullFile = Path.GetFullPath(filePath);
			return fullFile.StartsWith(fullFolder, StringComparison.Ordinal);
		}
		catch (Exception)
		{
			return false;
		}
	}

	/// <summary>
	/// Backslashes are doubled first so the backslashes added before quotes aren't doubled again;
	/// it's becomes it\'s. Null and empty input come back unchanged.
	/// </summary>
	private static string EscapeForJavaScript (string value)
	{
		if (string.IsNullOrEmpty(value))
			return value;

		return value.Replace("\\", "\\\\").Replace("'", "\\'");
	}
}
