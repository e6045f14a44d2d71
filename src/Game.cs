using System;
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class Game : MonoBehaviour
{
	public static Game game;	// local static just in case there might exist more than one game!
    public static string checkConnectionUrl = "https://game.example/account/authenticate/";
    public static string apiToken = "YOUR_API_TOKEN";
    public static int assetBundleVersion = 62;



    
    public enum DevelopmentEnvironment
    {
        StagingServer = 0,
        LiveServer = 1,
    }

    public enum DeviceOrientationState 
    { 
        Landscape = 0, 
        Portrait = 1, 
    }
    public delegate void OnOrientationChangeCallback(DeviceOrientationState deviceOrientation);
    public delegate void UpdateUserItemCollectionCallback();

    /* Objects that need to be initiated after scene load*/
    [HideInInspector]	// This hides from inspector but allows making it public
    public Scene scene;
	[HideInInspector]
    public User user;
    [HideInInspector]
    public Gui gui;
    [HideInInspector]
    public Controls controls;
    [HideInInspector]
    public X_Assets assets;
    [HideInInspector]
    public Transform origin; //Handled by Gamepack
    [HideInInspector]
    public EventSystem eventSystem;

	Pack currentPack;

    [HideInInspector]
    public SaveGameController saveGameController;

    [HideInInspector]
    public SceneController sceneController;
	
	string currentSceneId = "-1";
    DeviceOrientationState currentDeviceOrientation;
    DeviceOrientation lastScreenOrientation;
    public float maxScreenSize = 1024;
    float maxResolutionSize;
    float aspectRatio;
    [HideInInspector]
    public string assetBundleRemotePath = "https://game.example/wordpress/wp-content/uploads/assetbundles/"; //Set locally for debug build from Gamefile

    float ratioToReferenceDPI = 1f;
    bool hideDebugGui = true;

    [HideInInspector]
    public Canvas canvas;

    [HideInInspector]
    public TalnovoUnitySocial talnovoUnitySocial;

    [HideInInspector]
    public Users users;

    public SwitchMouseTouch switchMouseTouch;

    bool assetBundleSimulationMode;
    public bool simulatePhone;
    bool debugQuickOpenPacks;
    public bool isInitialized;

    // Define new talnovo request RestLogins here
    [HideInInspector]
    public string liveUrlBase = "https://game.example/";
    [HideInInspector]
    public string stageUrlBase = "http://stage.game.example/";
    string updateUserUrl = "https://game.example/account/update-user/";

    public AutoLogin autoLogin;

    /* In Editor Settings that are exposed*/
    public AudioMixer master;
    public DevelopmentEnvironment environment;

    public MainMenuPanel defaultMainMenuPanel;

    public Config customConfig;

    public SessionController sessionController;

    public List<OnOrientationChangeCallback> onOrientationChangeCallbacks = new List<OnOrientationChangeCallback>();
    public UpdateUserItemCollectionCallback updateUserItemCollectionCallback;

    
    
    MainMenuSceneLoader mainMenuSceneLoader;
    PackSceneLoader packSceneLoader;
    GameSceneLoader gameSceneLoader;
    SavegameSceneLoader savegameSceneLoader;

    TalnovoCoroutineSyncer talnovoCoroutineSyncer;

    bool lowFrameRateActive = false;
    public FPSDisplay fps; //Can be enabled in Editmode from Handle
    public GoogleAnalyticsV4 googleAnalytics;

    void Awake()
    {
        isInitialized = false;

        game  = this;

        currentDeviceOrientation = Screen.width > Screen.height ? DeviceOrientationState.Landscape : DeviceOrientationState.Portrait;
        lastScreenOrientation = Input.deviceOrientation;
        Screen.orientation = ScreenOrientation.AutoRotation;

        float screenWidth = (float)Screen.currentResolution.width;
        float screenHeight = (float)Screen.currentResolution.height;
        maxResolutionSize = Mathf.Min(maxScreenSize, Mathf.Max(screenWidth, screenHeight));
        aspectRatio = screenWidth / screenHeight;

        PersistenDataHandler.CleanUpPersistentData();

        GameObject.Find("CurrentUser").GetComponent<CurrentUser>().Initialization();
        GameObject.Find("AssetBundles").GetComponent<AssetBundlesLoader>().Initialization();
        GameObject.Find("SceneHandler").GetComponent<SceneHandler>().Initialization();
        GameObject.Find("PersistentSceneData").GetComponent<PersistentSceneData>().Initialization();
        if(SceneManager.GetActiveScene().name == "Talnovo")
            GameObject.FindGameObjectWithTag("Webview").GetComponent<TalnovoWebView>().Initialization();

        googleAnalytics = GameObject.Find("GAv4").GetComponent<GoogleAnalyticsV4>();

        if (TalnovoWebView.talnovoWebView)
            TalnovoWebView.talnovoWebView.game = this;

        // Cache Management
        AssetBundlesLoader.assetBundlesLoader.UnloadAllLoadedAssetbundles();
        Resources.UnloadUnusedAssets();

        environment = DevelopmentEnvironment.StagingServer;

        simulatePhone = false;

        if(!UnityEngine.Debug.isDebugBuild)
            environment = DevelopmentEnvironment.LiveServer;

        if (environment == DevelopmentEnvironment.StagingServer)
            updateUserUrl = "http://stage.game.example/account/update-user/";

        // Load Gamepack
        scene = GameObject.Find("Scene").GetComponent<Scene>();
        Debug.Log(scene);
        gui = GameObject.Find("Canvas").GetComponent<Gui>();
        Debug.Log(gui);
        canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        Debug.Log(canvas);
        controls = GameObject.Find("Controls").GetComponent<Controls>();
        Debug.Log(controls);
        assets = GameObject.Find("Assets").GetComponent<X_Assets>();
        Debug.Log(assets);
        eventSystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();
        Debug.Log(eventSystem);
        saveGameController = GetComponent<SaveGameController>();
        Debug.Log(saveGameController);
        user = GameObject.Find("_Gamepack").GetComponent<User>();
        Debug.Log(user);
        mainMenuSceneLoader = GetComponent<MainMenuSceneLoader>();
        Debug.Log(mainMenuSceneLoader);
        packSceneLoader = GetComponent<PackSceneLoader>();
        Debug.Log(packSceneLoader);
        gameSceneLoader = GetComponent<GameSceneLoader>();
        Debug.Log(gameSceneLoader);
        savegameSceneLoader = GetComponent<SavegameSceneLoader>();
        Debug.Log(savegameSceneLoader);

        talnovoCoroutineSyncer = GetComponent<TalnovoCoroutineSyncer>();
        talnovoCoroutineSyncer.Initialization();
        Debug.Log(talnovoCoroutineSyncer);

        talnovoUnitySocial = GetComponent<TalnovoUnitySocial>();
        Debug.Log(talnovoUnitySocial);

        users = GetComponent<Users>();
        Debug.Log(users);

        if (UnityEngine.Debug.isDebugBuild)
        {
            user = GameObject.Find("_Gamepack_Testing").GetComponent<User>();
        }

        switchMouseTouch = GetComponent<SwitchMouseTouch>();
        assetBundleSimulationMode = false; //In Debug mode, we can load only the first asset bundle and then come back to the empty pack, nice for making packs in load time 
        switchMouseTouch.useMouse = false;
        AudioListener.volume = 0.5f;

        saveGameController.Initialization(this);

        //Scene Controller
        sceneController = GetComponent<SceneController>();
        sceneController.Initialization(this);

        scene.Initialization(this);
        user.Initialization(this);
        gui.Initialization(this);
        assets.Initialization(this);
        controls.Initialization(this);
        mainMenuSceneLoader.Initialization(this);
        packSceneLoader.Initialization(this);
        gameSceneLoader.Initialization(this);
        savegameSceneLoader.Initialization(this);
        users.Initialization(this);
        autoLogin.Initialization(this);
        Application.targetFrameRate = 60; //Define at startup for now

        Physics.IgnoreLayerCollision(9, 5); //Intersectables vs. Segments

        StartCoroutine("FacebookInitializationRoutine");

        /* Caching Utilities*/
        if (PlayerPrefs.HasKey("AssetBundleVersion"))
        {
            Debug.Log("Has assetbundle version key.");
            int playerPrefVersion = PlayerPrefs.GetInt("AssetBundleVersion");

            if (playerPrefVersion != assetBundleVersion)
            {
                Debug.Log("Has key, version numbers not matching, clearing cache.");
                Caching.ClearCache();
            }
        }
        else
        {
            Debug.Log("[Caching Utility] Hasn't key, clear cache.");
            Caching.ClearCache();
        }

        PlayerPrefs.SetInt("AssetBundleVersion", assetBundleVersion);


        if (SceneHandler.sceneHandler.GetTask().Equals(SceneHandler.Task.LoadMainMenu))
        {
            gui.ChangeState(GuiState.mainMenu, false);
            mainMenuSceneLoader.LoadMainMenu(SceneHandler.sceneHandler.GetMainMenuPanelTag());
            //If there is an open menu UI Element, close it unlike on normal mainmenu load, when we want to keep the chosen UI page active.
            PersistentSceneData.persistentSceneData.SetChannelActive(false);
            PersistentSceneData.persistentSceneData.SetChannelMetaData(null);
        }

        else if (SceneHandler.sceneHandler.GetTask().Equals(SceneHandler.Task.LoadPack))
        {
            packSceneLoader.LoadPack(SceneHandler.sceneHandler.GetPack());
            Debug.Log("[Load Pack]: 4");
        }

        else if (SceneHandler.sceneHandler.GetTask().Equals(SceneHandler.Task.LoadGame))
        {
            Debug.Log("[Game]: Load Game");
            Debug.Log(SceneHandler.sceneHandler.GetSavegame());

            gameSceneLoader.LoadGame(SceneHandler.sceneHandler.GetPostId(),
                SceneHandler.sceneHandler.GetTitle(),
                SceneHandler.sceneHandler.GetDescription(),
                SceneHandler.sceneHandler.GetCreator(),
                SceneHandler.sceneHandler.GetCreatorId(),
                SceneHandler.sceneHandler.GetPlays(),
                SceneHandler.sceneHandler.GetRegisterPlaySceneUrl(),
                SceneHandler.sceneHandler.GetSavegame(),
                SceneHandler.sceneHandler.GetHighscore());
        }

        else if (SceneHandler.sceneHandler.GetTask().Equals(SceneHandler.Task.LoadSavegame))
        {
            savegameSceneLoader.LoadSavegame(SceneHandler.sceneHandler.GetSavegame());
        }

        else if (SceneHandler.sceneHandler.GetTask().Equals(SceneHandler.Task.LoadChannel))
        {
            PersistentSceneData.persistentSceneData.SetChannelActive(true);
            gui.brandChannel.LoadChannel();
        }

        else if (SceneHandler.sceneHandler.GetTask().Equals(SceneHandler.Task.None))
        {
            if (!customConfig)
            {
                gui.ChangeState(gui.guiState, false);
                Debug.Log(gui.guiState);
                if (defaultMainMenuPanel)
                {
                    Debug.Log(defaultMainMenuPanel.tag);
                    mainMenuSceneLoader.LoadMainMenu(defaultMainMenuPanel.panelSwitch.tag);
                }
            }
        }
        fps.Initialization(this);
        sessionController.Initialization(this);
        isInitialized = true;
    }

    public void OnDestroy()
    {
        StopAllCoroutines();
    }

    public PackSceneLoader GetPackSceneLoader()
    {
        return packSceneLoader;
    }

    public void OnRestoreSnapshot()
    {
        if (game == null || game.gui == null)
        {
            return;
        }
        game.gui.OnRestoreSnapshot();
    }

    void StartPackDebug (Pack pack)
	{
		PersistentSceneData.persistentSceneData.SetBasePack (pack.slug);
		SceneHandler.sceneHandler.SetTask (SceneHandler.Task.LoadPack); //Make this settable as we go!
		SceneHandler.sceneHandler.SetPackString (JsonUtility.ToJson (pack));
		SceneHandler.sceneHandler.CallSceneHandler ();
	}

	void ForceResolution () 
	{
		if(IsPortrait())
		{
			if(Screen.currentResolution.height != maxResolutionSize)
			{
				Screen.SetResolution((int)(maxResolutionSize * aspectRatio), (int)maxResolutionSize, true);
			}

		}

		if(!IsPortrait())
		{
			if(Screen.currentResolution.width != maxResolutionSize)
			{
				Screen.SetResolution((int)maxResolutionSize, (int)(maxResolutionSize * (aspectRatio / 1.0f)), true);
			}
		}
	}

	void Update () 
	{
        CheckOrientationChange();
	}

	IEnumerator CaptureScreenshotRoutine () 
	{
		yield return new WaitForEndOfFrame ();
		ScreenCapture.CaptureScreenshot ("TalnovoScreenshot_" + Time.time + ".png", 10);
	}

    void OnGUI()
    {
        if (hideDebugGui) return;

        if ((debugQuickOpenPacks && (game != null)) || (game.user != null))
        {
            int textureOpengingOffset = 0;
            int textureSize = 100;
            int textureHeight = 60;
            int buttonGap = 10;
            int x, y;
            int columns = (Screen.width - buttonGap) / (textureSize + buttonGap);

            foreach (Pack pack in game.user.packs)
            {
                y = textureOpengingOffset / columns;
                x = buttonGap + textureOpengingOffset * (buttonGap + textureSize) - columns * (textureSize + buttonGap) * y;
                y = buttonGap + y * (buttonGap + textureHeight);

                if (pack.cover)
                {
                    if (GUI.Button(new Rect(x, y, textureSize, textureHeight), pack.cover))
                        StartPackDebug(game.user.packs[textureOpengingOffset]);
                }
                else
                {
                    if (GUI.Button(new Rect(x, y, textureSize, textureHeight), pack.title))
                        StartPackDebug(game.user.packs[textureOpengingOffset]);
                }

                textureOpengingOffset++;
            }
        }
    }

    void CheckOrientationChange()
    {
        if (Input.deviceOrientation != lastScreenOrientation)
        {
            lastScreenOrientation = Input.deviceOrientation;
            Debug.Log("[Screen Manager] New Rotation: " + lastScreenOrientation.ToString());

            if (lastScreenOrientation == DeviceOrientation.FaceDown || lastScreenOrientation == DeviceOrientation.FaceUp) // We skip this case
                return;

            DeviceOrientationState deviceOrientation = currentDeviceOrientation;
            currentDeviceOrientation = lastScreenOrientation == DeviceOrientation.Portrait || lastScreenOrientation == DeviceOrientation.PortraitUpsideDown? DeviceOrientationState.Portrait : DeviceOrientationState.Landscape;

            if (deviceOrientation != currentDeviceOrientation)
                OnOrientationChange();
        }
    }

    void OnOrientationChange()
    {
        Debug.Log("[Screen Manager] On Orientation change triggered.");

        foreach (OnOrientationChangeCallback callback in onOrientationChangeCallbacks)
            callback(currentDeviceOrientation);
    }





	IEnumerator FacebookInitializationRoutine()
	{
		if(!FB.IsInitialized)
			FB.Init(null, null, null);					// Initialize the Facebook SDK

		while (!FB.IsInitialized)
		{
			yield return null;
		}

		FB.ActivateApp();
		FB.GetAppLink(DeepLinkCallback);				// Activate Facebook Deep Linking
	}


    #region Facebook Deeplinking
    void DeepLinkCallback(IAppLinkResult result)
    {
        Debug.Log("[Deeplink Callback] Deep Linking Callback called.");
        Debug.Log("[Deeplink Callback] " + result);
        Debug.Log("[Deeplink Callback] " + result.Url);
        Debug.Log("[Deeplink Callback] " + result.TargetUrl);

        if (!String.IsNullOrEmpty(result.Url))
        {
            Debug.Log("[Facebook SDK] Deep Link Data: " + result.RawResult);

            if (result.Url.Contains("open_talnovo_challenge_"))
            {
                Debug.Log("[Challenge Controller] Set loading challenge.");

                Debug.Log("[Get Scene From Web] Start Coroutine");
                StartCoroutine(GetChallengeFromWeb(result.Url));
            }

            // Call game globally to Store ID
            else if (result.Url.Contains("open_game_"))
            {
                StartCoroutine(WaitForWebviewToOpenGame(result.Url.Replace("talnovo://open_game_", string.Empty)));
            }
        }
    }

    IEnumerator WaitForWebviewToOpenGame(string value)
    {
        long gameId;
        if (!long.TryParse(value, out gameId))
            yield break;

        while (TalnovoWebView.talnovoWebView == null || !TalnovoWebView.talnovoWebView.IsLoaded())
        {
            yield return null;
        }

        string jsCall = "Talnovo.app.openGame(" + value + ")";
        TalnovoWebView.talnovoWebView.webview.EvaluatingJavaScript(jsCall);
    }

    IEnumerator GetChallengeFromWeb(string value)
    {
        int challengeId;

        Debug.Log("[Get Scene From Web] Started");

        Debug.Log("Get scene from web started.");
        string idString = value.Replace("talnovo://open_talnovo_challenge_", string.Empty);
        Debug.Log("[Game] " + value);
        Debug.Log("[Game] " + idString);
        int.TryParse(idString.Trim(), out challengeId);

        if (!IsUserLoggedIn())
            yield break;

        // The target URL for the call
        string url = "https://game.example/api/challenges/";
        if (UnityEngine.Debug.isDebugBuild)
            url = "http://stage.game.example/api/challenges/";

        WWWForm uploadForm = new WWWForm();

        // Add the long term token as authentication
        uploadForm.AddField("long_term_token", GetCurrentUser().longTermToken);

        uploadForm.AddField("challenges", "get_challenge_by_id");

        uploadForm.AddField("challenge_id", challengeId);

        // Create a download object
        WWW getChallengeFromWeb = new WWW(url, uploadForm);

        // Wait until the download is done
        yield return getChallengeFromWeb;

        CurrentUser.currentUser.notifications = 0;

        if (getChallengeFromWeb.error != null)
        {
#if UNITY_EDITOR
		Debug.Log(getChallengeFromWeb.error);
#endif
        }
        else
        {
            string response = getChallengeFromWeb.text;
            Debug.Log(response);

            Challenge data = JsonUtility.FromJson<Challenge>(response);
            RemoteScene challengeScene = data.associatedScene;
            SaveGame sceneSaveGame = Core.ConstructSavegameFromJson(challengeScene.sceneString, null, this);

            PersistentSceneData.persistentSceneData.SetCurrentChallengeId(int.Parse(idString));
            PersistentSceneData.persistentSceneData.SetIsRunningChallenge(true);

            gui.fader.FadeIn(() =>{
                SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadGame);
                SceneHandler.sceneHandler.SetSavegameString(JsonUtility.ToJson(sceneSaveGame));
                SceneHandler.sceneHandler.SetPostId(challengeScene.scenePostId);

                SceneHandler.sceneHandler.SetTitle(challengeScene.title);
                SceneHandler.sceneHandler.SetDescription(challengeScene.description);
                SceneHandler.sceneHandler.SetCreator(challengeScene.creator);
                SceneHandler.sceneHandler.SetHighscore(challengeScene.highscore);
                SceneHandler.sceneHandler.SetCreatorId(challengeScene.creatorId);
                SceneHandler.sceneHandler.SetPlays(challengeScene.plays);
                SceneHandler.sceneHandler.SetRegisterPlaySceneUrl("https://game.example/api/register-play-scene");
                SceneHandler.sceneHandler.CallSceneHandler();
            });
        }
    }
    #endregion


    #region Lifecycle Methods

    void OnApplicationPause (bool paused)
	{ 
#if UNITY_EDITOR
		Debug.Log ("####### (OnApplicationPause: " + paused + ")"); 
#endif
		if (!paused) 
		{
			if(Facebook.Unity.FB.IsInitialized)
			Facebook.Unity.FB.GetAppLink(DeepLinkCallback);

            OnOrientationChange();
		} 
		else 
		{
			if (gui.guiState == GuiState.editor && gui.guiSubState == GuiSubState.editorActive)
			{
				saveGameController.QuickSave (true);
			}
		}
	}
    #endregion

    #region Scene Interface
    public string GetCurrentSceneId ()
	{
		return currentSceneId;
	}

	public string SetCurrentSceneId (string sceneId)
	{
		currentSceneId = sceneId;
		return currentSceneId;
	}
	#endregion

	#region Current Pack
	public Pack GetCurrentPack ()
	{
		return currentPack;
	}

	public Pack SetCurrentPack (Pack pack)
	{
		saveGameController.SetSnapshot (null);
		saveGameController.currentLoadingSaveGame = null;
		currentPack = pack;
		return currentPack;
	}
	#endregion

	public Game UnSetCurrentSceneId () 
	{
		//No guarantee but make sure we always generate a new one when we unset it
		saveGameController.SetSnapshot (null);
		saveGameController.currentLoadingSaveGame = null;

		currentSceneId = null;
		return this;
	}

	public bool AssetBundleSimulationMode ()
	{
		return assetBundleSimulationMode;
	}

	public float GetRatioToReferenceDPI () 
	{
		return ratioToReferenceDPI;
	}

    #region Session
    public Game StartSession () 
	{
		return this;
	}

	public Game EndSession () 
	{
		return this;
	}

	public Game SubmitSession () 
	{
		return this;
	}

	IEnumerator SubmitSessionRoutine () 
	{
		yield return null;
	}
    #endregion
    #region User
    public Game SetCurrentUser(UserData currentUserData, bool setLocal = false)
	{
		if(currentUserData != null)
		{
			Debug.Log("[User Controller] Set current user: " + currentUserData.username);
		}

		if(!setLocal)
		{
			if(CurrentUser.currentUser == null)
			{
				GameObject.Find("CurrentUser").GetComponent<CurrentUser>().currentUserData = null;
			}
			else
			{
				CurrentUser.currentUser.currentUserData = currentUserData;
			}

			CurrentUser.currentUser.currentUserDataLocalMirror = currentUserData;          // Make a mirror of local User Data, whenever we initiate an update remote user from this copy
			CurrentUser.currentUser.currentLocalUserData = null;
		}
		else
		{
			if(CurrentUser.currentUser == null)
			{
				GameObject.Find("CurrentUser").GetComponent<CurrentUser>().currentLocalUserData = null;
			}
			else
			{
				CurrentUser.currentUser.currentLocalUserData = currentUserData;
			}
		}

        if (currentUserData == null)
        {
            if (gui != null)
                gui.guiScenes.welcomeMessage.gameObject.SetActive(false);
        }
        else
        {
            gui.guiScenes.welcomeMessage.text = "Hi " + currentUserData.username + "!";
            gui.guiScenes.welcomeMessage.gameObject.SetActive(true);
        }

        return this;
    }

    public UserData GetCurrentUser()
	{
		return CurrentUser.currentUser == null ? null : CurrentUser.currentUser.currentUserData;
	}

	public UserData GetCurrentLocalUser()
	{
		return CurrentUser.currentUser == null ? null : CurrentUser.currentUser.currentLocalUserData;
	}

	public bool IsUserLoggedIn ()
	{
		if(GetCurrentUser() == null)
			return false;

		return !string.IsNullOrEmpty(GetCurrentUser().username);
	}

	public bool HasLocalUser ()
	{
		if(GetCurrentUser() == null)
			return false;

		if(GetCurrentLocalUser() == null)
			return false;

		return !string.IsNullOrEmpty(GetCurrentLocalUser().username);
	}
    #endregion

    public float GetScreenDiagonal () 
    {
        return Mathf.Sqrt(Mathf.Pow((float)Screen.width, 2) + Mathf.Pow((float)Screen.height, 2));
    }

	public float GetPhysicalScreenWidth () 
	{
		return Screen.width / Screen.dpi;
	}

	public float GetPhysicalScreenHeight () 
	{
		return (Screen.height / Screen.dpi);
	}

	public bool IsPortrait () 
    {
        return currentDeviceOrientation == DeviceOrientationState.Portrait;
	}

	public bool IsLandscape () 
	{
        return currentDeviceOrientation == DeviceOrientationState.Landscape;
	}

	public float GetPhysicalScreenDiagonal () 
	{
		float physicalWidth = Screen.width / Screen.dpi;
		float physicalHeight = Screen.height / Screen.dpi;
		return Mathf.Sqrt (Mathf.Pow (physicalWidth, 2) + Mathf.Pow (physicalHeight, 2));
	}

	public bool IsPhone () 
	{
		return !IsTablet() || simulatePhone;
	}

	public bool IsTablet()
	{
		return GetPhysicalScreenDiagonal () > 5.5f;
	}

    public AudioMixer GetAudioMaster()
    {
        return master;
    }

    #region Collection Management
    public void UpdateUserItemCollection()
    {
        StartCoroutine(UpdateUserItemCollectionRoutine());
    }

    IEnumerator UpdateUserItemCollectionRoutine()
    {
        yield return gui.StartCoroutine("CheckInternetConnection", checkConnectionUrl);
        if (!gui.hasInternetConnection)
        {
            gui.alertOverlay.Reset().SetupForNotification().SetTitle("Not logged in!").SetMessage("Please login and try again or create an Account!").FadeIn(1.0f);
            yield break;
        }

        if (!IsUserLoggedIn())
            yield break;

        WWWForm form = new WWWForm();
        // Create JSON String from the Collection, pass it to WordPress
        string jsonString = JsonUtility.ToJson(new ItemCollection() { items = GetCurrentUser().itemCollection });

        form.AddField("added_collection_items", jsonString);

        form.AddField("long_term_token", CurrentUser.currentUser.currentUserData.longTermToken);

        // Create a download object
        WWW download = new WWW(updateUserUrl, form);
        // Wait until the download is done
        yield return download;

        string response = download.text;

        download.Dispose();
        download = null;
        if (updateUserItemCollectionCallback != null)
        {
            updateUserItemCollectionCallback();
            updateUserItemCollectionCallback = null;
        }

        if (UnityEngine.Debug.isDebugBuild)
            Debug.Log(response);
    }

    public bool UserHasItemInCollection(string itemSlug)
    {
        return GetCurrentUser().itemCollection.Contains(itemSlug);
    }
    #endregion

    #region Challenge
    public void ResetChallengeData()
    {
        Debug.Log("[Challenge Controller] Reset challenge data.");
        PersistentSceneData.persistentSceneData.SetIsRunningChallenge(false);
        PersistentSceneData.persistentSceneData.SetCurrentChallengeId(-1);
    }
    #endregion

    #region GetPackBySlug

    public Pack GetPackBySlug(string slug)
    {
        Pack potentialPack = null;

        foreach (Pack pack in game.user.packs)
        {
            if (pack.slug == slug)
            {
                potentialPack = pack;
                break;
            }
        }
        return potentialPack;
    }
    #endregion

    #region Low Framerate

    public void OnLowFramerate()
    {
        Debug.Log("[Frame Rate Controls] Triggered low frame rate event.");
        if (!lowFrameRateActive)
        {
            scene.light.shadows = LightShadows.None;
        }

    }

    public void OnRegularFramerate()
    {
        if (lowFrameRateActive)
        {
            scene.light.shadows = LightShadows.Hard;
        }

    }
    #endregion
}
