/*
 * Holds data across a scene switch and routes every switch through an intermediate cleanup scene.
 * Callers set a Task, its raw JSON and scene details, then call CallSceneHandler, which parses the
 * pack or save game for that task and loads CleanupScene. The sceneLoaded listener added in
 * Initialization frees assets and bundles there, then loads either the initial scene from
 * PersistentSceneData or the main scene. Only the first initialized instance is kept across scene
 * loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class SceneHandler : MonoBehaviour
{
    /// <summary>
    /// The first instance to initialize, set together with DontDestroyOnLoad.
    /// </summary>
    public static SceneHandler sceneHandler;
    public enum Task
    {
        None, LoadMainMenu, LoadPack, LoadSavegame, LoadGame, LoadChannel
    }
    /// <summary>
    /// Current task; SetTask moves the previous value into taskOrigin.
    /// </summary>
    Task task;
    Task taskOrigin;
    public int channelId;
    bool channelIsActive;

    /// <summary>
    /// Default panel tag, replaced through SetMainMenuPanelTag.
    /// </summary>
    public string mainMenuPanelTag = "MainMenuPanelHome";

    // SaveGame
    string savegameString;
    SaveGame savegame;
    int highscore;

    // Pack
    string packString;
    Pack pack;

    // Scene
    int postId;
    string title;
    string description;
    string creator;
    int creatorId;
    int plays;
    string registerPlaySceneUrl;

    bool isInitialized;

    public void Initialization()
    {
        // Each run past this guard would add another sceneLoaded listener.
        if(isInitialized)
        {
            return;
        }

        //  Object is only initialized once.
        if(sceneHandler == null)
        {
            // A later handler still subscribes below but does not replace the static reference or
            // persist.
            DontDestroyOnLoad(gameObject);
            sceneHandler = this;
        }

        // Adds a listener to SceneManager's sceneLoaded event.
        SceneManager.sceneLoaded += (UnityEngine.SceneManagement.Scene scene, LoadSceneMode mode) =>
        {
            // Unloads unused assets from memory.
            Resources.UnloadUnusedAssets();

            // If the current loaded scene is cleanup...
            if (SceneManager.GetActiveScene().name == "CleanupScene")
            {
                // Unloads all loaded asset bundles and frees memory.
                AssetBundlesLoader.assetBundlesLoader.UnloadAllLoadedAssetbundles();

                // Unloads unused assets again.
                Resources.UnloadUnusedAssets();

                // Writes to log that all asset bundles were unloaded.
                Debug.Log("[Scene Handler] All asset bundles unloaded.");

                // The listener fires on every scene load, and only CleanupScene leads onward; a
                // non-empty initialScene replaces the main scene as the next destination.
                if (!string.IsNullOrEmpty(PersistentSceneData.persistentSceneData.initialScene))
                {
                    Debug.Log("[Persistent Scene Data] Using Initial Scene: " + PersistentSceneData.persistentSceneData.initialScene);
                    SceneManager.LoadScene(PersistentSceneData.persistentSceneData.initialScene);
                }
                else
                {
                    // Load the main scene, which calls the new scene from this SceneHandler(sceneHandler).
                    SceneManager.LoadScene("Talnovo");    
                }
            }
        };

        isInitialized = true;
    }

    public void SetTask(Task task)
    {
        // The previous task becomes the origin; LoadPack followed by LoadGame leaves task LoadGame
        // and taskOrigin LoadPack.
        this.taskOrigin = this.task;
        this.task = task;
    }

    public Task GetTask()
    {
        return this.task;
    }

    public SaveGame GetSavegame()
    {
        // Null until CallSceneHandler parses a save game for LoadSavegame or LoadGame.
        return this.savegame;
    }

    public void SetHighscore(int highscore)
    {
        this.highscore = highscore;
    }

    public int GetHighscore()
    {
		return this.highscore;
    }

    public void SetMainMenuPanelTag(string mainMenuPanelTag)
    {
        this.mainMenuPanelTag = mainMenuPanelTag;
    }

    public string GetMainMenuPanelTag()
    {
        return mainMenuPanelTag;
    }

    public Pack GetPack()
    {
        // Null until CallSceneHandler runs with LoadPack.
        return this.pack;
    }

    public void SetSavegameString(string savegameString)
    {
        // Raw JSON kept until CallSceneHandler parses it and clears the string.
        this.savegameString = savegameString;
	}

    public void SetPackString(string packString)
    {
        this.packString = packString;
    }

    public void SetPostId(int postId)
    {
        this.postId = postId;
    }

    public int GetPostId()
    {
        return postId;
    }

    public void SetTitle(string title)
    {
        this.title = title;
    }

    public string GetTitle()
    {
        return title;
    }

    public void SetDescription(string description)
    {
        this.description = description;
    }

    public string GetDescription()
    {
        return description;
    }

    public void SetCreator(string creator)
    {
        this.creator = creator;
    }

    public string GetCreator()
    {
        return creator;
    }

    public void SetCreatorId(int creatorId)
    {
        this.creatorId = creatorId;
    }

    public int GetCreatorId()
    {
        return creatorId;
    }

    public void SetPlays(int plays)
    {
        this.plays = plays;
    }

    public int GetPlays()
    {
        return plays;
    }

    public void SetRegisterPlaySceneUrl(string registerPlaySceneUrl)
    {
        this.registerPlaySceneUrl = registerPlaySceneUrl;
    }

    public string GetRegisterPlaySceneUrl()
    {
        return registerPlaySceneUrl;
    }

    /// <summary>
    /// Changes the origin without touching the current task, unlike SetTask.
    /// </summary>
    public void SetTaskOrigin(Task task)
    {
        this.taskOrigin = task;
    }

    public Task GetTaskOrigin()
    {
        return this.taskOrigin;
    }

    // Call Scene
    public void CallSceneHandler()
    {
		// Only LoadPack, LoadSavegame and LoadGame parse data; the other tasks go straight to
		// cleanup, and the task stays set after the switch.
		switch (task)
		{
            case Task.LoadPack:
                    Debug.Log("[Load Pack]: 3");
				pack = JsonUtility.FromJson<Pack>(packString);
				packString = null;
				break;
			case Task.LoadSavegame:
				// LoadSavegame and LoadGame parse the same way; LoadGame only adds logging.
				savegame = JsonUtility.FromJson<SaveGame>(savegameString);
				savegameString = null;
				break;
			case Task.LoadGame:
				savegame = JsonUtility.FromJson<SaveGame>(savegameString);
                Debug.Log("[Scene Handler]: " + savegameString);
                Debug.Log(savegame);
				savegameString = null;
				break;
			default:
				break;
		}
        // Every task, including None, ends by loading the cleanup scene, which the sceneLoaded
        // listener then moves on from.
        SceneManager.LoadScene("CleanupScene");
	}
}
