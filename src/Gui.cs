/*
 * Drives the interface as a two-level state machine. ChangeState swaps the top-level panel,
 * unloads content when going to the main menu or landing panel, and notifies the play GUI, assets
 * and scene. ChangeSubState first calls ChangeState for the matching top state, then shows or
 * hides the play, editor, victory and failure panels and notifies further listeners.
 * Initialization must run before either: it stores the game, hides the state panels, initializes
 * the sub-modules and applies localized texts. CallVictory and CallFailure end a running play with
 * a result substate and fill in the score text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class Gui : MonoBehaviour
{
	[HideInInspector]		public Game game;
	/// <summary>
	/// Current top-level state; ChangeState writes it before any panel or listener runs, so its
	/// callbacks already see the new value.
	/// </summary>
	public GuiState 		guiState		= GuiState.editor;	//what dlc state the GUI is in
	/// <summary>
	/// Current substate; ChangeSubState writes it only after its ChangeState call and panel
	/// changes, so those still see the previous substate.
	/// </summary>
	public GuiSubState 		guiSubState		= GuiSubState.editorActive;	//what dlc state the GUI is in
	/// <summary>
	/// Chooses FadeIn and FadeOut over Show and Hide, or over SetActive at start, for the state
	/// panels.
	/// </summary>
	public bool 			useSmoothStateTransitions = true;
	/// <summary>
	/// Indexed by the integer value of GuiState; ChangeState only looks up the editor and never
	/// entries, so the array must be long enough to hold those indices.
	/// </summary>
	public Panel[] 			guiStatePanels	= new Panel[4];
	/// <summary>
	/// Panel shown for the current state; it is faded out or hidden before the next state's panel
	/// appears.
	/// </summary>
	private Panel 			activeGuiState;
	public GUIScenes 		guiScenes;
	public GUIEditor 		guiEditor;
	public GUIPlay 			guiPlay;
	public GUIUser 			guiUser;
	public InfoOverlay		infoOverlay;
	public CommunityOverlay	communityOverlay;
	public RewardsOverlay	rewardsOverlay;
	public CollectionOverlay collectionOverlay;
	
	public LoadingOverlay	loadingOverlay;
	public AlertOverlay		alertOverlay;
	
	public Interactives		interactives;
	public Login 			login;
	public Register 		register;

	[HideInInspector]
	public bool 			hasInternetConnection = false;
	public ClearAssetBundleCacheButton clearAssetBundleCacheButton;
	public MainMenuPanels	mainMenuHeader;

	[HideInInspector]
	public Canvas 			canvas;

	public Text debugConsole;

    public NewsPopup newsPopup;

	public SystemLanguage localizedLanguage = SystemLanguage.English;
	public LocalizedStrings localizedStrings;
	public List<LocalizedText> localizedTexts = new List<LocalizedText>();

	public GUIMainMenu guiMainMenu;
	public MainMenuPanels mainMenuPanels;
	public BackToChannelBar backToChannelBar;
	public GUILandingPanel guiLandingPanel;

	private bool isPortrait = false;

	public Fader fader;
	public GetPoinzOverlay getPoinzOverlay;

	public RectTransform liveAddCoinzNotificationContainer;

	public BrandChannel brandChannel;

	public UnityEvent onSwitchToEditor;
	public UnityEvent onSwitchToMainMenu;
	
	/// <summary>
	/// Hook lists fired by GoPlaymode and GoEditmode after the state switch.
	/// </summary>
	public List<ActionHook> onPlay = new List<ActionHook>();
	public List<ActionHook> onStop = new List<ActionHook>();

	/* ******************************	INITIALIZATION 	****************************** */
	public void Initialization (Game game)
	{
		this.game = game;
		canvas = GetComponent<Canvas>();

		//state panels
		foreach(Panel panel in guiStatePanels)
		{
			// A slot may be left unassigned; every assigned panel is hidden at start.
			if(useSmoothStateTransitions && panel != null)
			{
				panel.FadeOut();
			}
			else if(panel != null)
			{
				panel.gameObject.SetActive(false);
			}
			// Cleared on each pass, so after the loop no panel counts as active and the first
			// ChangeState has nothing to fade out.
			activeGuiState = null;
		}

		//state modules
		guiEditor.Initialization(game);
		// Sub-modules receive the game reference in this order; each is called without a null
		// check, so each must be assigned.
		guiPlay.Initialization(game);
		rewardsOverlay.Initialization(game);
		collectionOverlay.Initialization(game);
		infoOverlay.Initialization(game);
		getPoinzOverlay.Initialization(game);

		//fader
		fader.Initialization(game);

		//help texts
		interactives.Initialization(game);

		//main menu, accounts, channel and news
		guiScenes.Initialization(game);
		mainMenuHeader.Initialization(game);
		login.Initialization(game);
		register.Initialization(game);
		brandChannel.Initialization(game);
		newsPopup.Initialization(game);

		//LOAD LOCALIZED LANGUAGE
		localizedLanguage = Application.systemLanguage;
		// Language starts as the system language and is replaced by a saved enum name when one
		// parses, e.g. a stored "German" gives SystemLanguage.German; an unknown name makes
		// Enum.Parse throw, the warning is logged and the system language stays.
		if(PlayerPrefs.HasKey("LocalizedLanguage")) 
		{
			try 
			{ 
				localizedLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), PlayerPrefs.GetString("LocalizedLanguage"));
			} 
			catch 
			{
				Debug.LogWarning("Couldn't resolve localized language, using system language.");
			} 
		} 

		//LOAD LOCALIZED TEXTS
		foreach(LocalizedText localizedText in localizedTexts)
		{
			// Every registered text is looked up by its id in the chosen language, so
			// localizedStrings must be set before this runs.
			localizedText.SetLocalizedText (localizedStrings.GetLocalizedString (localizedText.id, localizedLanguage)); //use this instead of id-switch
		}
	}
	/* ******************************	EDITOR FUNCTIONS 	****************************** */
	public GUIEditor GetGuiEditor()
	{
		return guiEditor;
	}

	/* ******************************	INTERFACE STATES	****************************** */
	public void ChangeState(GuiState state, bool isInitializing = false)
	{
		// Empty is a no-op: nothing is hidden, no listener runs, and no unloading or garbage
		// collection happens.
		if(state == GuiState.empty)
			return;
		
		// While a challenge runs, leaving the never state for any other state resets the challenge
		// data first.
		if(PersistentSceneData.IsRunningChallenge() && this.guiState == GuiState.never && state != GuiState.never)
		{
			game.ResetChallengeData();
		}
		
		// Kept so the main-menu branch can tell whether the editor was just left.
		GuiState previousState = guiState;
		//reset state visuals
		guiState = state;
		// The old panel is removed before the new one is shown.
		if(activeGuiState)
		{
			if(useSmoothStateTransitions)
				activeGuiState.FadeOut();
			else
				activeGuiState.Hide();
		}
		
		// Only the editor and never states own a panel in guiStatePanels; for other states
		// activeGuiState is left unchanged.
		if(state == GuiState.editor || state == GuiState.never)
		{
			Panel newState = guiStatePanels[(int)state];
			if(useSmoothStateTransitions)
				newState.FadeIn();
			else
				newState.Show();
			
			activeGuiState = newState;
		}
		
		//hide all menus
		game.gui.guiPlay.guiVictory.Hide();
		game.gui.guiEditor.guiVictory.Hide();
		game.gui.guiPlay.guiFailure.Hide();
		game.gui.guiEditor.guiFailure.Hide();

		//on state switch
		if(state == GuiState.editor)
		{
			// Invoked on every switch to editor, including repeated ones made by the editorActive
			// and editorPause substates.
			onSwitchToEditor.Invoke();
			// Touch controllers are toggled here only when isInitializing is false.
			OnChangeToEditor(isInitializing);
		}
		else if(state == GuiState.mainMenu)
		{
			// Leaving the editor for the main menu quicksaves and clears the current scene id;
			// arriving from any other state skips both.
			if(previousState == GuiState.editor)
			{
				Debug.LogError("Quicksave on main menu switch.");
				game.saveGameController.QuickSave(true);	//save if switched mode while in editor
				game.UnSetCurrentSceneId();		//UNSETS THE CURRENT SCENE ID HERE IN CASE OF CHANGING SCENES and not currently playing another scene								
			}
			
			// Empty makes ChangeSubState return at once, so guiSubState keeps its previous value
			// and no substate listener runs.
			ChangeSubState(GuiSubState.empty);
	
			// When the web view exists and reports loaded, assets are removed and the web view's
			// main view is shown again before the general cleanup below.
			if(TalnovoWebView.talnovoWebView && TalnovoWebView.talnovoWebView.Loaded())
			{
				game.assets.RemoveAllAssets(false); 
				TalnovoWebView.talnovoWebView.webview.EvaluatingJavaScript("Talnovo.app.showMainView()");
				TalnovoWebView.talnovoWebView.webview.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
			}
			
			// Cleanup order: remove assets, unload and clear loaded bundle items, unload every
			// asset bundle, empty the editor inventory, drop the restored savegame, then clear
			// snapshots.
			game.assets.RemoveAllAssets(false);
			game.assets.talnovoAssetBundles.UnloadLoadedItems().ClearLoadedItems();
			AssetBundlesLoader.assetBundlesLoader.UnloadAllLoadedAssetbundles();
			game.gui.guiEditor.editorButtons.inventory.ClearAssetInventory();
			game.sceneController.ResetCurrentRestoredSavegame();
			game.saveGameController.ClearSnapshots ();
		}
		else if(state == GuiState.landingPanel)
		{
			// The landing panel runs a shorter cleanup that leaves snapshots, the restored
			// savegame and the AssetBundlesLoader bundles untouched.
			game.assets.talnovoAssetBundles.UnloadLoadedItems().ClearLoadedItems();
			game.assets.RemoveAllAssets(false); 
			game.gui.guiEditor.editorButtons.inventory.ClearAssetInventory();
			
			if(TalnovoWebView.talnovoWebView.Loaded())
			{
				game.assets.RemoveAllAssets(false);
				TalnovoWebView.talnovoWebView.webview.EvaluatingJavaScript("Talnovo.app.showMainView()");
				TalnovoWebView.talnovoWebView.webview.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
			}
		}
		// Listeners are told only after the state field and panels have changed.
		OnStateChange();
		
		// Every non-empty state change ends by unloading unused resources and forcing a full
		// garbage collection; each handled substate change reaches this too through its
		// ChangeState call.
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}
	//	SET UP SUBSTATE
	public void ChangeSubState(GuiSubState subState, bool isInitializing = false)
	{
		// Empty returns before anything changes; ChangeState relies on this when it passes empty
		// on the way to the main menu.
		if(subState == GuiSubState.empty)
			return;

		// Each case first sets the top-level state, which hides every result panel, and then
		// adjusts its own panels.
		switch(subState)
		{	
			case GuiSubState.editorActive:
				ChangeState(GuiState.editor);	
				
				guiEditor.Show();
				guiEditor.editorPlay.Hide();	
				break;
			case GuiSubState.editorPause:
				ChangeState(GuiState.editor);	//we need this to hide the main menu
								
				if(TalnovoWebView.talnovoWebView)
				{
					TalnovoWebView.talnovoWebView.webview.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
				}
				break;
			// Editor test play takes a snapshot with false and starts the screenshot coroutine;
			// playPlay takes one with true and starts no coroutine.
			case GuiSubState.editorPlay:
				ChangeState(GuiState.play);
				
				guiEditor.Hide();
				guiEditor.editorPlay.Show();
				game.saveGameController.CreateSnapshot(false);
				Debug.Log("GUI.cs: Starting ScreenshotCoroutine");
				game.saveGameController.StartScreenshotCoroutine ();
				break;
			case GuiSubState.playPause:
				ChangeState(GuiState.play);
				
				guiPlay.playPlay.Hide();
				
				if(TalnovoWebView.talnovoWebView.Loaded())
				{
					TalnovoWebView.talnovoWebView.webview.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
				}

				break;
			case GuiSubState.playPlay:
				ChangeState(GuiState.play);
				guiPlay.playPlay.Show();
				game.saveGameController.CreateSnapshot(true);
				break;
			case GuiSubState.playVictory: 
				ChangeState(GuiState.play);
				guiPlay.playPlay.Hide();
				guiPlay.guiVictory.ShowStatus();
				guiPlay.guiVictory.Show();
				break;
			case GuiSubState.playFailure:
				ChangeState(GuiState.play);
				guiPlay.playPlay.Hide();
				guiPlay.guiFailure.ShowStatus();
				guiPlay.guiFailure.Show();
				break;
			case GuiSubState.editorVictory:
				ChangeState(GuiState.play);
				guiEditor.editorPlay.Hide();
				guiEditor.guiVictory.ShowStatus();
				guiEditor.guiVictory.Show();
				break;
			case GuiSubState.editorFailure:
				ChangeState(GuiState.play);
				guiEditor.editorPlay.Hide();
				guiEditor.guiFailure.ShowStatus();
				guiEditor.guiFailure.Show();
				break;
		}
		
		// Every substate other than the two play ones turns off gameplay controls and stops the
		// screenshot coroutine.
		if(subState != GuiSubState.editorPlay && subState != GuiSubState.playPlay)
		{
			game.controls.gameplayControls.DeactivateAllGameplayControls();
			Debug.Log("GUI.cs: Stopping ScreenshotCoroutine: " + subState);
			game.saveGameController.StopScreenshotCoroutine ();
		}
		
		guiSubState = subState;
		OnSubstateChange();
	}
	//	MEASURE PLAY DURATION COROUTINE
	public IEnumerator MeasurePlayDuration()
	{
		if (Debug.isDebugBuild){
			Debug.Log ("[Measure Play Duration] Measure play duration");
			Debug.Log (guiSubState);
		}
		// Adds each frame's deltaTime while the substate stays playPlay, checked once per frame,
		// then reports the sum; 3 seconds at 60 frames per second adds about 180 deltas of 1/60.
		// When started outside playPlay it reports 0 straight away.
		float duration = 0;
		while (guiSubState == GuiSubState.playPlay){
			if (Debug.isDebugBuild){
				Debug.Log ("[Measure Play Duration] In while loop: " + guiSubState);
			}

			duration += Time.deltaTime;
			yield return null;
		}

		Debug.Log ("[Measure Play Duration] Ended while loop: " + guiSubState);

		game.sessionController.RegisterPlaySession(duration);
	}
	//	EVENTS
	public void OnStateChange()
	{
		// Fans the state change out to the play GUI, assets and scene, in that order.
		guiPlay.OnStateChange();	
		game.assets.OnStateChange();
		game.scene.OnStateChange();
	}	
	public void OnSubstateChange()
	{
		// Substate listeners run in this fixed order, with the play GUI first.
		guiPlay.OnSubstateChange();
		game.assets.OnSubStateChange();
		game.controls.OnSubstateChange();
		game.scene.OnSubStateChange();
		getPoinzOverlay.OnSubStateChange();
	}
	
	//	GET STATE
	public GuiState GetState()
	{
		return guiState;
	}
	public GuiSubState GetSubState()
	{
		return guiSubState;
	}
	//	EVENTS FOR INTERFACE, USE THESE METHODS FOR COROUTINES
	void OnChangeToMainMenu(bool isInitializing)
	{
		if(Debug.isDebugBuild)Debug.Log("[Gui] On change to main menu");

		if(!isInitializing)
		{
			game.controls.talnovoTouchController.assetTouchController.enabled = false;
			game.controls.talnovoTouchController.cameraTouchController.enabled = false;
		}
	}
	/// <summary>
	/// Touch control of assets and camera is switched back on when entering the editor, except
	/// while initializing.
	/// </summary>
	void OnChangeToEditor(bool isInitializing)
	{
		if(Debug.isDebugBuild)Debug.Log("[Gui] On change to editor");

		if(!isInitializing)
		{
			game.controls.talnovoTouchController.assetTouchController.enabled = true;
			game.controls.talnovoTouchController.cameraTouchController.enabled = true;
		}
	}
	void OnChangeToUser(bool isInitializing)
	{
		if(Debug.isDebugBuild)Debug.Log("[Gui] On change to editor");

		if(!isInitializing)
		{
			game.controls.talnovoTouchController.assetTouchController.enabled = false;
			game.controls.talnovoTouchController.cameraTouchController.enabled = false;
		}
	}
	//	CHECK INTERNET CONNECTION
	IEnumerator CheckInternetConnection(string url = "https://www.talnovo.example/account/authenticate")
	{
		// Posts check_connection=1 and sets hasInternetConnection to true only when the request
		// has no error and the body is exactly "1"; any error or other body sets it to false.
		// Until the request finishes, the flag keeps its previous value.
		WWWForm form = new WWWForm();
		form.AddField ("check_connection", "1");
		
		WWW www = new WWW (url, form);
		string response = String.Empty;
		
		yield return www;
		
		if(www.error == null)
		{
			response = www.text;
			
			if(response != "1") //response not correct
			{
				www.Dispose();
				this.hasInternetConnection = false;
				yield break;
			}
		}
		else
		{
			if(Debug.isDebugBuild)Debug.Log("[Internet Connection Test] Internet connection test result: " + www.error);
			www.Dispose();
			this.hasInternetConnection = false;
			yield break;
		}
		this.hasInternetConnection = true;
		
		www.Dispose();
		www = null;
	}
	//	CREATE GESTURE
	public BlueprintGesture CreateGesture ()
	{
		//create dragging gesture from prefab
		UnityEngine.Object resourceObject = Resources.Load ("GestureDrag");
		// Resources.Load finds the prefab by name under a Resources folder; the new instance has
		// no parent, and the caller receives its BlueprintGesture component.
		GameObject gestureObject = (GameObject)GameObject.Instantiate (resourceObject);
		return gestureObject.GetComponent<BlueprintGesture> ();
	}

	/* ******************************	PLAY 	****************************** */
	public void GoPlaymode()
	{
		// Only the top-level state changes here; no substate is set, so substate panels and
		// listeners are untouched before the onPlay hooks fire.
		ChangeState(GuiState.play);

		Core.TriggerHooks(onPlay);
	}

	public void GoEditmode()
	{
		ChangeState(GuiState.editor);

		Core.TriggerHooks(onStop);
	}

	public void OpenRewards()
	{
		rewardsOverlay.FadeIn();
		rewardsOverlay.SetText();
	}

	public void CloseRewards()
	{
		rewardsOverlay.FadeOut();
	}

	public void OpenCollection()
	{
		TalnovoWebView.talnovoWebView.ShowWebView();
		TalnovoWebView.talnovoWebView.webview.EvaluatingJavaScript ("Talnovo.app.toggleCollection(true)");

		// The slugs of every editor inventory item are sent as JSON, e.g. slugs a and b give
		// {"elements":["a","b"]}, wrapped in single quotes inside the JavaScript call.
		CollectionGameElements jsonObject = new CollectionGameElements();
		List<string> elementSlugList = new List<string>();

		foreach(InventoryItem item in game.gui.guiEditor.editorButtons.inventory.assetInventoryItems)
		{
			elementSlugList.Add(item.slug);
		}

		jsonObject.elements = elementSlugList.ToArray();

		TalnovoWebView.talnovoWebView.webview.EvaluatingJavaScript("Talnovo.app.collection.setElementsInUse('" + JsonUtility.ToJson(jsonObject) + "')");
	}

	/// <summary>
	/// Reverses OpenCollection: the collection is toggled off before the web view hides.
	/// </summary>
	public void CloseCollection()
	{
		TalnovoWebView.talnovoWebView.webview.EvaluatingJavaScript ("Talnovo.app.toggleCollection(false)");
		TalnovoWebView.talnovoWebView.HideWebView();
	}

	public IEnumerator CallFailureDelay(float delay)
	{
		// WaitForSeconds uses scaled time, so a zero time scale holds the failure back; afterwards
		// the score text is used.
		yield return new WaitForSeconds(delay);
		CallFailure("");
	}

	public void CallFailure(string setText = "")
	{
        // The sound plays before the substate check, so it also plays when a result is already
        // showing.
        if (game.assets.styleAsset)
        {
            SoundManager.Instance.Play2DClip(game.assets.styleAsset.failureSound, true);
        }

        // A result already showing wins: once any victory or failure substate is reached, later
        // calls return here.
        if(game.gui.guiSubState == GuiSubState.playFailure ||
		   game.gui.guiSubState == GuiSubState.editorFailure ||
		   game.gui.guiSubState == GuiSubState.playVictory ||
		   game.gui.guiSubState == GuiSubState.editorVictory)
		   return;
		
		// Only the two play substates lead to a result. From playPlay the first change sets
		// playFailure, so the editorPlay test below no longer matches. From any other substate,
		// the substate stays and only the labels change.
		if(game.gui.guiSubState == GuiSubState.playPlay)
			game.gui.ChangeSubState(GuiSubState.playFailure);
		if(game.gui.guiSubState == GuiSubState.editorPlay)
			game.gui.ChangeSubState(GuiSubState.editorFailure);
		
		// Editor and play failure labels both get the same text: the given one, or the score, e.g.
		// a score of 12.5 gives "Score: 12.5".
		if(setText != String.Empty)
		{
			guiEditor.guiFailure.scoreText.text = setText;
			guiPlay.guiFailure.scoreText.text = setText;
		}
		else
		{
			guiEditor.guiFailure.scoreText.text = "Score: "+game.gui.guiPlay.guiIngame.score;
			guiPlay.guiFailure.scoreText.text = "Score: "+game.gui.guiPlay.guiIngame.score;
		}
	}

	/// <summary>
	/// Mirrors CallFailure with the victory sound, substates and labels; a result already reached,
	/// win or loss, blocks it.
	/// </summary>
	public void CallVictory(string setText = "")
	{
        if (game.assets.styleAsset)
        {
            SoundManager.Instance.Play2DClip(game.assets.styleAsset.victorySound, true);
        }

        if(game.gui.guiSubState == GuiSubState.playFailure ||
		   game.gui.guiSubState == GuiSubState.editorFailure ||
		   game.gui.guiSubState == GuiSubState.playVictory ||
		   game.gui.guiSubState == GuiSubState.editorVictory)
		   return;
		
		if(game.gui.guiSubState == GuiSubState.playPlay)
			game.gui.ChangeSubState(GuiSubState.playVictory);
		if(game.gui.guiSubState == GuiSubState.editorPlay)
			game.gui.ChangeSubState(GuiSubState.editorVictory);
		
		if(setText != String.Empty)
		{
			guiEditor.guiVictory.scoreText.text = setText;
			guiPlay.guiVictory.scoreText.text = setText;
		}
		else
		{
			guiEditor.guiVictory.scoreText.text = "Score: "+game.gui.guiPlay.guiIngame.score;
			guiPlay.guiVictory.scoreText.text = "Score: "+game.gui.guiPlay.guiIngame.score;
		}
	}

	public void StartDragging()
	{
		// Drag start and stop are passed down to the remove button through the editor's handler
		// buttons.
		guiEditor.editorButtons.handlerButtons.StartDragging();
	}

	public void StopDragging()
	{
		guiEditor.editorButtons.handlerButtons.StopDragging();
	}

	public void OnRestoreSnapshot()
    {
        // Restoring a snapshot resets the in-game score to zero through the play GUI.
        guiPlay.OnRestoreSnapshot();
    }
}
