/*
 * Builds save records from the live scene (assets with their powers and equipment, blueprint
 * progress, asset inventory and editor camera pose). It writes them as JSON text files in a folder
 * under Unity's persistent data path and reads them back through Core.ConstructSavegameFromJson.
 * Initialization must run first, because every file path is built from saveGamePath. A save goes
 * CreateNewSaveGame then the StoreSaveGame coroutine, which can also capture a JPG named after the
 * save's screenshot field; snapshots are the same records kept only in memory. A separate
 * coroutine keeps rendering the active camera into five rotating thumbnail files, which
 * GetBuildScreenshotsArray returns as base64, and the serializable classes below define the JSON
 * shape.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using Random = System.Random;

public class SaveGameController : MonoBehaviour {
	public Game game;
	[HideInInspector]
	public string saveGamePath;
	[HideInInspector]
	public SaveGame currentLoadingSaveGame;
	[HideInInspector]
	public SaveGame snapshot;
	[HideInInspector]
	public int snapshotIndex = 0;
	/// <summary>
	/// Snapshots in creation order: GetLastSnapshot reads the end and ClearSnapshots empties it.
	/// Nothing in this class writes them to disk.
	/// </summary>
	public List<SaveGame> snapshots = new List<SaveGame>();
	[HideInInspector]
	public SaveGame currentLoadingSnapshot;

	private float counter;
	/// <summary>
	/// Enumerator of the running thumbnail loop, null when none runs; it lets
	/// StartScreenshotCoroutine refuse a second loop and lets StopScreenshotCoroutine stop the
	/// right one.
	/// </summary>
	private IEnumerator screenshotCoroutine;
	/// <summary>
	/// Ever-growing capture counter; taken modulo MAX_SCREENSHOTS it picks the thumbnail slot 0 to
	/// 4.
	/// </summary>
	private int screenshotId;
	private const int MAX_SCREENSHOTS = 5;

	public RenderTexture screenshotTexture;
	private GameObject SScamera;

	[TextArea]
	public string loadEditorSavegame;

	/// <summary>
	/// Upper bound in pixels for each side of a screenshot and the side length of the thumbnail
	/// render texture.
	/// </summary>
	private const int maxScreenshotSize = 512;

	/// <summary>
	/// Creates the save folder when absent. If anything throws, the exception is only logged and
	/// saveGamePath keeps its earlier value, which later file calls then use.
	/// </summary>
	public void Initialization(Game game) {
		this.game = game;

		try {
			if(Debug.isDebugBuild) Debug.Log("[Savegame Controller] Is Android.");
			var storageDir = Application.persistentDataPath;
			var myDir = Path.Combine(storageDir, "TalnovoSavegames");
			if(!Directory.Exists(myDir)) {
				Directory.CreateDirectory(myDir);
			}
			if(Debug.isDebugBuild) Debug.Log(myDir);
			saveGamePath = myDir;


		} catch(Exception e) {
			Debug.Log("[Savegame Path Exception]: " + e);
		}

		if(Debug.isDebugBuild) Debug.Log("[Savegame Path]: Savegame Path Created");
		if(Debug.isDebugBuild) Debug.Log("[Savegame Path]: Savegame Path: " + saveGamePath);
		Debug.Log(saveGamePath);
	}



	void Update () {
	}

	/// <summary>
	/// A null id gets a fresh GUID, so each such call becomes a separate file, while passing the
	/// scene id makes later saves replace the same file. Reads game.controls, game.assets and the
	/// editor GUI, so these must already be set up.
	/// </summary>
	public SaveGame CreateNewSaveGame(string id = null) {
		var myId = id;
		if(myId==null) {
			myId = Guid.NewGuid().ToString();
		}
		SaveGame saveGame = new SaveGame(myId);
		saveGame.assetBundleVersion = Game.assetBundleVersion;

		// The constructor leaves basePack null, so the persistent base pack is copied whenever one
		// is set.
		if(string.IsNullOrEmpty(saveGame.basePack) && !string.IsNullOrEmpty(PersistentSceneData.GetBasePack())) {
			saveGame.basePack = PersistentSceneData.GetBasePack();
		}

		saveGame.editorCameraPosition = game.controls.cameras.editorCamera.transform.position;
		saveGame.editorCameraRotation = game.controls.cameras.editorCamera.transform.rotation;
		saveGame.cameraLocalPosition = game.controls.cameras.editorCamera.mainCamera.transform.localPosition;

		// 0 is stored when there is no current player asset.
		if(game.assets.currentPlayerAsset) {
			saveGame.currentPlayerAsset= game.assets.currentPlayerAsset.id;
		} else {
			saveGame.currentPlayerAsset = 0;
		}

		// Save assets
		foreach(X_Asset asset in game.assets.assets) {
			X_Ambassador ambassador = asset.GetComponent<X_Ambassador>();
			// Assets carrying an X_Ambassador are left out when the blueprint removes ambassadors
			// on play.
			if(ambassador!=null && game.assets.blueprintAsset.removeAmbassadorOnPlay) continue;
			SaveGameSceneAsset saveGameAsset = new SaveGameSceneAsset();
			saveGameAsset.id = asset.id;
			saveGameAsset.name = asset.name;
			saveGameAsset.assetName = asset.assetName;
			saveGameAsset.slug = asset.slug;
			saveGameAsset.position = asset.transform.position;
			saveGameAsset.rotation = asset.transform.rotation;
			saveGameAsset.scale = asset.transform.localScale;
			saveGameAsset.createdScale = asset.createdScale;
			saveGameAsset.targetScale = asset.targetScale;
			saveGameAsset.hitpoints = asset.hitpoints;
			saveGameAsset.isDead= asset.isDead;
			saveGameAsset.activeControlsIndex = asset.GetActiveControlsIndex();
			// Each power becomes a SaveGamePower; popup powers also keep their title and text and
			// are tagged "popupPower", others keep the default "power" tag.
			foreach(X_Power power in asset.powers.powers) {
				SaveGamePower savegamePower = new SaveGamePower();
				if(power is X_PopupPower) {
					X_PopupPower popupPower = (X_PopupPower)power;
					savegamePower.popupTitle = popupPower.popupTitle;
					savegamePower.popupText = popupPower.popupText;
					savegamePower.powerType = "popupPower";
				}
				savegamePower.name = power.name;
				savegamePower.assetName = power.assetName; 
				savegamePower.slug = power.slug;
				saveGameAsset.assignedPowers.Add(savegamePower);
			}

			if(true) {
				// Holders are stored by index, parallel to anatomy.allEquipmentHolders, each as
				// its stacked item ids in stack order; e.g. holder 0 holding items 7 and 9 gives
				// savedEquipmentHolders[0].savedStackedItems = [7, 9]. Restoring depends on the
				// same holder order.
				saveGameAsset.mapEquipmentHolders = true;
				saveGameAsset.savedEquipmentHolders = new List<SaveGameEquipmentHolder>();
				for(int i=0; i<asset.anatomy.allEquipmentHolders.Length; i++) {
					EquipmentHolder holder = asset.anatomy.allEquipmentHolders[i];
					saveGameAsset.savedEquipmentHolders.Add(new SaveGameEquipmentHolder());
					saveGameAsset.savedEquipmentHolders[i].savedStackedItems = new List<int>();
					for(int u=0; u<holder.stackedItems.Count; u++) {
						saveGameAsset.savedEquipmentHolders[i].savedStackedItems.Add(holder.stackedItems[u].id);
					}
				}
			}


			saveGame.assetsInScene.Add(saveGameAsset);
		}

		// Save styleAsset
		if(game.assets.styleAsset!=null) {
			// The style asset shares the list with ordinary assets but only its identity and
			// transform are copied; the other fields keep defaults such as hitpoints 100.
			SaveGameSceneAsset saveGameAsset = new SaveGameSceneAsset();
			saveGameAsset.id = game.assets.styleAsset.id;
			saveGameAsset.name = game.assets.styleAsset.name;
			saveGameAsset.assetName = game.assets.styleAsset.assetName;
			saveGameAsset.slug = game.assets.styleAsset.slug;
			saveGameAsset.position = game.assets.styleAsset.transform.position;
			saveGameAsset.rotation = game.assets.styleAsset.transform.rotation;
			saveGameAsset.scale = game.assets.styleAsset.transform.localScale;
			saveGame.assetsInScene.Add(saveGameAsset);
		}

		// Save blueprint tracker
		X_Blueprint blueprint = game.assets.blueprintAsset;
		if(blueprint) {
			saveGame.blueprintDone = blueprint.IsBlueprintDone();
			// One flag per blueprint step, at the same index as blueprint.steps.
			saveGame.blueprintStepsCompleted = new bool[blueprint.steps.Length];
			for(int i=0; i<saveGame.blueprintStepsCompleted.Length; i++) {
				saveGame.blueprintStepsCompleted[i] = blueprint.steps[i].completed;
			}
			saveGame.ambassadorId = blueprint.ambassadorId;
		}

		// Save inventory tracker
		foreach(AssetInventoryItem ast in game.gui.GetGuiEditor().editorButtons.inventory.assetInventoryItems) {
			saveGame.inventoryAssets.Add(new SaveGameInventoryItem(ast.slug, ast.item.assetName, ast.item.name));
		}


		return saveGame;
	}

	/// <summary>
	/// Must run through StartCoroutine. Both canvases are hidden and the frame end is awaited so
	/// the screenshot reads a frame drawn without UI. The screenshot name defaults to the save id,
	/// so the JPG lands next to &lt;id&gt;.txt. A failed capture is only logged and the save still
	/// goes ahead.
	/// </summary>
	public IEnumerator StoreSaveGame(SaveGame savegame, bool takeScreenshot = true) {
		if(takeScreenshot) {
			game.gui.canvas.enabled = false;
			game.canvas.enabled = false;
			yield return new WaitForEndOfFrame();
			try {
				savegame.screenshot = TakeScreenshot(savegame.screenshot);
			} catch(Exception e) {
				Debug.Log("[Take Screenshot Exception]: " + e);
			}
			Debug.Log(savegame.screenshot);
			// game.canvas stays hidden until the JSON has been written below.
			game.gui.canvas.enabled = true;
		}

		string saveGameString = JsonUtility.ToJson(savegame);
		// A file with the same id is overwritten.
		StreamWriter sw = new StreamWriter(saveGamePath + "/" + savegame.id + ".txt");
		sw.Write(saveGameString);
		sw.Close();

		game.canvas.enabled = true;
		// Attaches the file just written so callers can read its metadata.
		savegame.SetFileInfo(GetSaveGameFile(savegame.id));
	}

	public void QuickSave(bool takeScreenshot = true) {
		game.StartCoroutine(QuickSaveRoutine(takeScreenshot));
	}

	/// <summary>
	/// On the first save a scene id is created, so later quick saves reuse it and replace the same
	/// file.
	/// </summary>
	IEnumerator QuickSaveRoutine(bool takeScreenshot = true) {
		if(game.GetCurrentSceneId()==null) {
			game.SetCurrentSceneId(Guid.NewGuid().ToString());
		}
		SaveGame saveGame = CreateNewSaveGame(game.GetCurrentSceneId());
		// Yielding the nested coroutine makes this routine end only after the file is written.
		yield return game.StartCoroutine(StoreSaveGame(saveGame, takeScreenshot));
	}

    /// <summary>
    /// Reads &lt;id&gt;.txt at once; File.ReadAllText throws if it is missing.
    /// </summary>
    public SaveGame GetSaveGame(string id) {
		FileInfo file = new FileInfo(saveGamePath + "/" + id + ".txt");
        string saveGameJson = File.ReadAllText(file.FullName);
        return Core.ConstructSavegameFromJson(saveGameJson, null, game);
    }

	public FileInfo GetSaveGameFile(string id) {
		return new FileInfo(saveGamePath + "/" + id + ".txt");
    }

	/// <summary>
	/// Yields exactly one value, the list of saves parsed from every .txt in the folder, which
	/// callers read from Current after the first step. All reading happens synchronously in that
	/// step.
	/// </summary>
	public IEnumerator GetSaveGames() {

		if(!Directory.Exists(saveGamePath)) {
			Directory.CreateDirectory(saveGamePath);
		}
		DirectoryInfo saveGameDirectory = new DirectoryInfo(saveGamePath);
		FileInfo[] files = saveGameDirectory.GetFiles("*.txt");
		List<SaveGame> saveGames = new List<SaveGame>();
		foreach(FileInfo file in files) {

			string saveGameJson = File.ReadAllText(file.FullName);
			SaveGame saveGame = Core.ConstructSavegameFromJson(saveGameJson, null, game);
			saveGame.SetFileInfo(file);
			saveGames.Add(saveGame);

		}

		yield return saveGames;
	}

	public void RestoreFromSaveGame(SaveGame saveGame) {
		currentLoadingSaveGame = saveGame;
		// The restore runs on the Game component's coroutines.
		game.StartCoroutine(game.sceneController.RestoreSceneRoutine(saveGame, true, false));
	}

	/// <summary>
	/// Rebuilds PackItems from the saved inventory lists; only the asset items are passed to the
	/// editor inventory.
	/// </summary>
	private void RestoreInventories(SaveGame saveGame) {
		SaveGameInventoryItem[] savedAssets = saveGame.inventoryAssets.ToArray();
		SaveGameInventoryItem[] savedPowers = saveGame.inventoryPowers.ToArray();
		PackItem[] assets = new PackItem[savedAssets.Length];
		PackItem[] powers = new PackItem[savedPowers.Length];

		for(int i=0; i<savedAssets.Length; i++) {
			assets[i] = new PackItem();
			assets[i].slug = savedAssets[i].slug;
			assets[i].assetName = savedAssets[i].assetName;
			assets[i].title = savedAssets[i].title;
		}

		for(int i=0; i<savedPowers.Length; i++) {
			powers[i] = new PackItem();
			powers[i].slug = savedPowers[i].slug;
			powers[i].assetName = savedPowers[i].assetName;
			powers[i].title = savedPowers[i].title;
		}

		object[] inventories = new object[2];
		inventories[0] = assets;
		inventories[1] = powers;

		game.gui.GetGuiEditor().editorButtons.inventory.Initialization(game).SetupAssetInventory(assets);
	}

	/// <summary>
	/// Reads a centered square from the current frame whose side is the shorter screen side clamped
	/// to 512; e.g. a 1920x1080 screen gives 512x512 read from x=704, y=284. ReadPixels needs a
	/// finished frame, which StoreSaveGame waits for. Writes &lt;name&gt;.jpg and returns the name
	/// unchanged.
	/// </summary>
	public string TakeScreenshot(string screenshotName) {
		int shotWidth = Mathf.Clamp(Screen.height, 0, maxScreenshotSize);
		int shotHeight = Mathf.Clamp(Screen.height, 0, maxScreenshotSize);

		// Check if orientation is portrait
		if(Screen.height>Screen.width)
		{
			shotWidth = Mathf.Clamp(Screen.width, 0, maxScreenshotSize);
			shotHeight = Mathf.Clamp(Screen.width, 0, maxScreenshotSize);
		}

		Texture2D screenShot = new Texture2D(shotWidth, shotHeight, TextureFormat.RGB24, false);
		screenShot.ReadPixels(new Rect((Screen.width/2) - (shotWidth/2), (Screen.height/2) - (shotHeight/2), shotWidth, shotHeight), 0, 0);   
		screenShot.Apply();
		
		byte[] screenshotbytes = screenShot.EncodeToJPG();

		// The texture is destroyed right after encoding so repeated captures don't accumulate
		// textures.
		Destroy(screenShot);

		string name = screenshotName;

		File.WriteAllBytes(game.saveGameController.saveGamePath + "/" + name + ".jpg", screenshotbytes);
		screenshotbytes = new byte[0];
		Resources.UnloadUnusedAssets();

		return name;
	}

	/// <summary>
	/// Removes the save and any PNG or JPG with the same id; File.Delete does not throw for a file
	/// that doesn't exist.
	/// </summary>
	public void DeleteSaveGame(SaveGame saveGame) {
		File.Delete(saveGamePath + "/" + saveGame.id + ".txt");
		File.Delete(saveGamePath + "/" + saveGame.id + ".png");
		File.Delete(saveGamePath + "/" + saveGame.id + ".jpg");
	}

	/// <summary>
	/// Records a snapshot only in the editorActive substate unless forced, and returns this for
	/// chaining.
	/// </summary>
	public SaveGameController CreateSnapshot(bool forceSnapshot = false) {
		if(game.gui.guiSubState == GuiSubState.editorActive || forceSnapshot) {
			if(game.GetCurrentSceneId()==null) {
				game.SetCurrentSceneId(Guid.NewGuid().ToString());
			}
			snapshot = CreateNewSaveGame(game.GetCurrentSceneId());
			snapshots.Add(snapshot);
		}
		return this;
	}

	public SaveGame GetSnapshot() {
		return snapshot;
	}

	public List<SaveGame> GetSnapshots() {
		return snapshots;
	}

	/// <summary>
	/// Returns null when no snapshot exists.
	/// </summary>
	public SaveGame GetLastSnapshot() {
		if(snapshots.Count==0) return null;
		return snapshots[snapshots.Count-1];
	}

	public void ClearSnapshots() {
		snapshots.Clear();
	}

	public SaveGameController SetSnapshot(SaveGame snapshot) {
		this.snapshot = snapshot;
		return this;
	}

	public int GetCurrentSnapshotIndex() {
		return snapshotIndex;
	}

	/// <summary>
	/// Loads every rotating thumbnail for the current scene and returns each file name with its
	/// bytes as base64; each file is read whole into memory.
	/// </summary>
	public ThumbnailElement[] GetBuildScreenshotsArray() {
		List<ThumbnailElement> thumbs = new List<ThumbnailElement>();
		DirectoryInfo saveGameDirectory = new DirectoryInfo(saveGamePath);
		FileInfo[] files = saveGameDirectory.GetFiles("screen_"+ game.GetCurrentSceneId() +"_*.jpg");
		foreach(FileInfo file in files) {
			ThumbnailElement thumb = new ThumbnailElement();
			thumb.filename = file.Name;
			byte[] fileBytes = File.ReadAllBytes(file.FullName);
			thumb.base64encoded = System.Convert.ToBase64String(fileBytes);
			thumbs.Add(thumb);
		}

		ThumbnailElement[] resultArray = new ThumbnailElement[thumbs.Count];
		thumbs.CopyTo(resultArray);
		Debug.LogWarning("GetBuildScreenshotsArray: result.Length is "+resultArray.Length);
		return resultArray;
	}

    /// <summary>
    /// E.g. slot 3 at 512x512 gives screen_&lt;sceneId&gt;_512x512_3.jpg, which the search patterns
    /// in GetBuildScreenshotsArray and CleanScreenshots match.
    /// </summary>
    string fileName(int width, int height, int id)
    {
        return string.Format("screen_" + game.GetCurrentSceneId() + "_{0}x{1}_{2}.jpg", width, height, id);
    }
    /// <summary>
    /// Deletes the thumbnails whose name contains the given id, matching those from
    /// ScreenshotCoroutine when it is the scene id used at capture time.
    /// </summary>
    public void CleanScreenshots(string saveGameID) {
		DirectoryInfo saveGameDirectory = new DirectoryInfo(saveGamePath);
		FileInfo[] files = saveGameDirectory.GetFiles("screen_" + saveGameID + "_*.jpg");
		foreach(FileInfo file in files) {
			file.Delete();
		}

	}

    /// <summary>
    /// A call while a loop is already running is ignored.
    /// </summary>
    public void StartScreenshotCoroutine()
    {
        if (screenshotCoroutine == null)
        {
            screenshotCoroutine = ScreenshotCoroutine();
            game.StartCoroutine(screenshotCoroutine);
        }
    }

    public void StopScreenshotCoroutine()
    {
        if (screenshotCoroutine != null)
        {
            // Stopped through the stored enumerator on game, because the loop was started there
            // and not on this component.
            game.StopCoroutine(screenshotCoroutine);
            screenshotCoroutine = null;
        }
    }

    /// <summary>
    /// Runs until stopped: each pass renders the active camera offscreen at 512x512, saves a JPG
    /// into slot screenshotId % 5, then waits 1, 1.5, 2.25, 3.375 s and so on. The sixth capture
    /// (id 5) overwrites slot 0.
    /// </summary>
    public IEnumerator ScreenshotCoroutine()
    {
        float interval = 1.0f;
        while (true)
        {
            yield return new WaitForEndOfFrame();

            Camera camOV = game.controls.cameras.activeCamera;

            RenderTexture currentTexture = camOV.targetTexture;

            screenshotTexture = new RenderTexture(maxScreenshotSize, maxScreenshotSize, 16, RenderTextureFormat.ARGB32);
            screenshotTexture.Create();

            // The camera's target and the active render texture are swapped in so ReadPixels reads
            // this render; both are restored below so the camera draws to its own target again.
            camOV.targetTexture = screenshotTexture;
            RenderTexture currentRT = RenderTexture.active;
            RenderTexture.active = camOV.targetTexture;
            camOV.Render();
            Texture2D imageOverview = new Texture2D(camOV.targetTexture.width, camOV.targetTexture.height, TextureFormat.RGB24, false);
            imageOverview.ReadPixels(new Rect(0, 0, camOV.targetTexture.width, camOV.targetTexture.height), 0, 0);
            imageOverview.Apply();

            camOV.targetTexture = currentTexture;
            RenderTexture.active = currentRT;

            // Encode texture into JPG
            byte[] bytes = imageOverview.EncodeToJPG();
            int width = imageOverview.width;
            int height = imageOverview.height;
            string filename = fileName(width, height, screenshotId++ % MAX_SCREENSHOTS);
            string path = System.IO.Path.Combine(saveGamePath, filename);
            System.IO.File.WriteAllBytes(path, bytes);

            yield return new WaitForSeconds(interval);
            // The wait grows by half each pass, so captures thin out over time.
            interval *= 1.5f;
        }
    }
}

/// <summary>
/// JSON shape of one save; its public fields are what JsonUtility writes.
/// </summary>
[Serializable]
public class SaveGame {
	public string id;
	public string name;
	public FileInfo fileInfo;
	public string screenshot;
	public int ambassadorId;
	public int assetBundleVersion;
	public int currentPlayerAsset;
	public bool blueprintDone;
	public string originalAuthor;
	public string editingAuthor;
	public string basePack;
	public List<SaveGameSceneAsset> assetsInScene = new List<SaveGameSceneAsset>();
	public List<SaveGameInventoryItem> inventoryAssets = new List<SaveGameInventoryItem>();
	public List<SaveGameInventoryItem> inventoryPowers = new List<SaveGameInventoryItem>();
	public bool[] blueprintStepsCompleted = new bool[0];
	public Vector3 editorCameraPosition = Vector3.zero;
	public Quaternion editorCameraRotation = Quaternion.identity;
	public Vector3 cameraLocalPosition = new Vector3(0, 0, -12);

	public bool useBlueprint = true;
	public string identifierToken = "FmJi89ogaN3J5TDFp97tANS72mQ3m7L0";

	/// <summary>
	/// The screenshot name starts as the id, which ties the JPG to the save's file name.
	/// </summary>
	public SaveGame(string id) {
		this.id = id;
		this.screenshot = id;
		this.cameraLocalPosition = new Vector3(0, 0, -12);
		this.useBlueprint = true;
	}

	public void SetFileInfo(FileInfo fileInfo) {
		this.fileInfo = fileInfo;
	}

}

/// <summary>
/// One thumbnail as returned by GetBuildScreenshotsArray: file name plus base64 JPG bytes.
/// </summary>
[Serializable]
public class ThumbnailElement
{
	public string filename;
	public string base64encoded;
}

/// <summary>
/// Saved state of one scene asset; hitpoints stays 100 when it isn't copied.
/// </summary>
[Serializable]
public class SaveGameSceneAsset {
	public int id;
	public string name;
	public string assetName;
	public string slug;
	public Vector3 position;
	public Quaternion rotation;
	public Vector3 scale;
	public Vector3 targetScale;
	public Vector3 createdScale;
	public bool isDead = false;
	public int activeControlsIndex;
	public bool mapEquipmentHolders;
	public List<SaveGamePower> assignedPowers = new List<SaveGamePower>();
	public List<int> stackedItems = new List<int>();
	public List<SaveGameEquipmentHolder> savedEquipmentHolders = new List<SaveGameEquipmentHolder>();
	public string identifierToken = "HlLX6f7Cz698WXLg543o56gIn2T1N32S";
	public float hitpoints=100;
}

[Serializable]
public class SaveGameEquipmentHolder {
	public List<int> savedStackedItems = new List<int>();
	public string identifierToken = "4p95Y9if3gPGwSr00V4df3EGRTyi7xT4";
}

[Serializable]
public class SaveGamePower {
	public enum PowerType {Power, PopupPower, AnotherPower};
	public string name;
	public string assetName;
	public int assetId;
	public string slug;
	public SaveGamePowerSettings assignedPowerSettings;


	// PopupPower specific settings
	public string popupTitle;
	public string popupText;
	// End PopupPower specific settings

	public List<SaveGameAdditionalPower> additionalPowers = new List<SaveGameAdditionalPower>();
	/// <summary>
	/// CreateNewSaveGame switches this to "popupPower" for popup powers.
	/// </summary>
	public string powerType = "power";
	public string identifierToken = "C4rq33r6nGkR204fDO7r2299Kr6SEMV1";

}

[Serializable]
public class SaveGameAdditionalPower  {
	public string name;
	public string assetName;
	public int assetId;
	public string slug;
	public SaveGamePowerSettings assignedPowerSettings;
	public string identifierToken = "PGIZ6M24gB0s656iqT18FiB6iBt2MEtF";
}

[Serializable]
public class SaveGamePowerSettings  {
	public string name;
	public string identifierToken = "XTft6hNEnrTl55sUBTsFrXamGv5x3c96";
}

[Serializable]
public class SaveGameInventoryItem {
	public string slug;
	public string assetName;
	public string title;
	public string identifierToken = "3Y2ij0704SR6hPIFZjg5SKDGT1VPenR2";
	public SaveGameInventoryItem(string slug, string assetName, string title) {
		this.slug = slug;
		this.assetName = assetName;
		this.title = title;
	}
}
