/*
 * Rebuilds a scene either from a full save game, loaded through asset bundles, or from an
 * in-memory snapshot. RestoreSceneRoutine works out the required packs and loads asset bundles,
 * then power bundles. It then places assets, checks the loads, unfreezes physics, attaches powers,
 * fills the inventory, picks the player and equips stacked items before switching GUI state.
 * RestoreSnapshot reuses assets still present by id, spawns missing ones and removes extras,
 * sharing the same setup helpers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneController : MonoBehaviour
{
	private Game game;

	[HideInInspector]
	public bool isLoadingFromPack = false;
	[HideInInspector]
	public bool isLoadingAssets = false;
	/// <summary>
	/// True only while RestoreSnapshot's synchronous body runs.
	/// </summary>
	public bool isRestoringSnapshot = false;

	/// <summary>
	/// Kept so StopLoadRequiredBundles can stop the bundle loads that RestoreSceneRoutine started
	/// on Game.
	/// </summary>
	private IEnumerator loadAllRequiredAssetBundles;
	private IEnumerator loadAllRequiredPowerBundles;

	/// <summary>
	/// The last save game passed to RestoreSceneRoutine, kept until ResetCurrentRestoredSavegame
	/// clears it.
	/// </summary>
	private SaveGame currentRestoredSavegame;

	public void Initialization(Game game) 
	{
		this.game = game;
	}

	public SaveGame GetCurrentRestoredSavegame() 
	{
		return currentRestoredSavegame;	
	}

	public void ResetCurrentRestoredSavegame()
	{
		currentRestoredSavegame = null;
	}

	public void StopLoadRequiredBundles() 
	{
		if(loadAllRequiredAssetBundles != null) {
			game.StopCoroutine(loadAllRequiredAssetBundles);
		}

		if(loadAllRequiredPowerBundles != null) {
			game.StopCoroutine(loadAllRequiredPowerBundles);
		}
	}

	/// <summary>
	/// Runs as a coroutine across frames, and saveGame is read straight away, so callers pass a
	/// real save game despite the null default. loadInventory false skips all inventory work, and
	/// isLoadingSaveGame true ends in the editor instead of play.
	/// </summary>
	public IEnumerator RestoreSceneRoutine(SaveGame saveGame = null, bool loadInventory = true, bool isLoadingSaveGame = false)
	{
		float startTime = Time.realtimeSinceStartup;

		Debug.Log("Restore scene 1.");

        currentRestoredSavegame = saveGame;

		Debug.Log("Restore scene 2.");
		Debug.Log(saveGame);
		Debug.Log("Savegame: " + saveGame);

		// The editor camera is placed before any asset loading starts.
		game.controls.cameras.editorCamera.transform.position = saveGame.editorCameraPosition;
		game.controls.cameras.editorCamera.transform.rotation = saveGame.editorCameraRotation;
		game.controls.cameras.editorCamera.mainCamera.transform.localPosition = saveGame.cameraLocalPosition;

		Debug.Log("Restore scene 3.");

		isLoadingAssets = true;

		Debug.Log("Restore scene 4.");

		List<PackItem> sceneAssets = new List<PackItem>();
		foreach(SaveGameSceneAsset sceneAsset in saveGame.assetsInScene)
		{
			sceneAssets.Add(game.assets.talnovoAssetBundles.CreatePackItem(sceneAsset.slug, assetName : sceneAsset.assetName, title : sceneAsset.name));
		}
		List<PackItem> inventoryAssets = new List<PackItem>();
		// Inventory items also count toward the required packs, so their bundles load together
		// with the scene's.
		if(loadInventory == true)
		{
			foreach(SaveGameInventoryItem inventoryAsset in saveGame.inventoryAssets)
			{
				inventoryAssets.Add(game.assets.talnovoAssetBundles.CreatePackItem(inventoryAsset.slug, assetName : inventoryAsset.assetName, title : inventoryAsset.title));
			}
		}

		Debug.Log("Restore scene 5.");

		List<PackItem> scenePowers = new List<PackItem>();
		foreach(SaveGameSceneAsset sceneAsset in saveGame.assetsInScene)
		{
			foreach(SaveGamePower sceneAssetPower in sceneAsset.assignedPowers)
			{
				// Powers whose pack item cannot be created are logged and left out of the required
				// packs.
				if(game.assets.talnovoAssetBundles.CreatePackItem(sceneAssetPower.slug, assetName : sceneAssetPower.assetName, title : sceneAssetPower.name) != null) {
					scenePowers.Add(game.assets.talnovoAssetBundles.CreatePackItem(sceneAssetPower.slug, sceneAssetPower.assetName, sceneAssetPower.name));
				} else {
					print("savegame power unavailable: " + sceneAssetPower.slug);
				}
				
			}
		}

		Debug.Log("Restore scene 6.");

		List<PackItem> inventoryPowers = new List<PackItem>();
		if(loadInventory == true)
		{
			foreach(SaveGameInventoryItem inventoryPower in saveGame.inventoryPowers)
			{
				inventoryPowers.Add(game.assets.talnovoAssetBundles.CreatePackItem(inventoryPower.slug, assetName : inventoryPower.assetName, title : inventoryPower.title));
			}
		}

		Debug.Log("Restore scene 7.");

		// Scene and inventory entries are merged separately for assets and for powers, giving two
		// load lists.
		List<PackItem> requiredPackAssets = game.assets.talnovoAssetBundles.DefineRequiredPackItems(sceneAssets.ToArray(), inventoryAssets.ToArray());
		List<PackItem> requiredPackPowers = game.assets.talnovoAssetBundles.DefineRequiredPackItems(scenePowers.ToArray(), inventoryPowers.ToArray());

		float middleTime = Time.realtimeSinceStartup;
		Debug.LogWarning("[Performance] SceneController.RestoreSceneRoutine() took " + (Time.realtimeSinceStartup - startTime) + " seconds.");

		loadAllRequiredAssetBundles = game.assets.talnovoAssetBundles.LoadAllRequiredAssetBundles(requiredPackAssets);
		// Yielding the nested coroutine waits for every asset bundle before the power bundles
		// start.
		yield return game.StartCoroutine(loadAllRequiredAssetBundles);

		float middleTime2 = Time.realtimeSinceStartup;
		Debug.LogWarning("[Performance] SceneController.RestoreSceneRoutine() AssetPacks took " + (Time.realtimeSinceStartup - middleTime) + " seconds.");

		loadAllRequiredPowerBundles = game.assets.talnovoAssetBundles.LoadAllRequiredAssetBundles(requiredPackPowers);
		yield return game.StartCoroutine(loadAllRequiredPowerBundles);

		Debug.LogWarning("[Performance] SceneController.RestoreSceneRoutine() PowerPacks took " + (Time.realtimeSinceStartup - middleTime2) + " seconds.");

		// Entries whose item did not load are skipped, as are blueprint items; loaded styles and
		// assets go through SetupSceneAsset.
		foreach(SaveGameSceneAsset sceneAsset in saveGame.assetsInScene)
		{
			X_Item assetLoaded = game.assets.talnovoAssetBundles.GetLoadedItemBySlug(sceneAsset.slug);
			if(assetLoaded == null || assetLoaded is X_Blueprint) continue;

			SetupSceneAsset(sceneAsset);
		}

		Debug.Log("Restore scene 8.");

		// Compares what was required with what loaded; on error an alert is shown and the routine
		// stops before powers, inventory or player setup.
		bool hasError = Core.CheckLoadedItems(requiredPackAssets.ToArray(), game.assets.talnovoAssetBundles.loadedItems.ToArray());
		if(hasError) 
		{
			Debug.LogError("There was an error loading assets.");
			game.gui.alertOverlay.SetupForNotification().SetTitle("Oops...").SetMessage("Please update Talnovo to get access.").FadeIn(1f);
			yield break;
		}

		Debug.Log("Restore scene 9.");

		isLoadingAssets = false;

		// SetupSceneAsset froze every rigidbody during placement, and default constraints come
		// back only once all assets stand in place.
		foreach(X_Asset asset in game.assets.assets)
		{
			asset._rigidbody.constraints = asset.defaultRigidbodyConstraints;
		}

		Debug.Log("Restore scene 10.");

		// Powers come after all assets exist, because each is attached by looking up the saved
		// asset id.
		SetupSceneAssetPowers(saveGame);

		Debug.Log("Restore scene 11.");

		if(loadInventory == true) 
		{
			// Reuses the earlier list, which was only used to work out required packs.
			inventoryAssets = new List<PackItem>();

			foreach(SaveGameInventoryItem inventoryAsset in saveGame.inventoryAssets)
			{
				inventoryAssets.Add(game.assets.talnovoAssetBundles.CreatePackItem(inventoryAsset.slug, assetName : inventoryAsset.assetName, title : inventoryAsset.title));
			}
			// The inventory is filled through the editor GUI.
			game.gui.GetGuiEditor().editorButtons.inventory.SetupAssetInventory(inventoryAssets.ToArray());
		}

		// Setup current player asset
		if(saveGame.currentPlayerAsset != 0)
		{
			// A saved id of 0 means no player was stored, and the last entry of playerAssets is
			// then used; with three player assets, the third becomes the player.
			game.assets.SetPlayerAsset(game.assets.GetAssetById(saveGame.currentPlayerAsset));
		}
		else if(game.assets.playerAssets.Count > 0)
		{
			game.assets.SetPlayerAsset(game.assets.playerAssets[game.assets.playerAssets.Count -1]);
		}

		// Equipment is attached last, because both the holder and the item must already exist.
		SetupStackedSceneAssets(saveGame);

		// Without a blueprint, a first snapshot of the restored scene is taken.
		if(game.assets.blueprintAsset == null) {
			game.saveGameController.CreateSnapshot(false);
		}

		isLoadingFromPack = false;
		game.saveGameController.currentLoadingSaveGame = null;

		Debug.Log("Hide webview!");

		if (TalnovoWebView.talnovoWebView) 
		{
			// The web view is told that the scene has loaded before it is hidden.
			TalnovoWebView.talnovoWebView.webview.EvaluatingJavaScript ("Talnovo.app.openGameController.setTask('continue')");
			TalnovoWebView.talnovoWebView.webview.EvaluatingJavaScript ("Talnovo.app.sceneLoadedCompleteMessageReceiver.onLoadComplete()");
            TalnovoWebView.talnovoWebView.HideWebView();
		}

		// Loading a save game opens the editor with the tutorial skipped and starts the
		// build-session interval; otherwise play begins and its duration is measured.
		if(isLoadingSaveGame) 
		{
			game.gui.ChangeSubState(GuiSubState.editorActive, false);
			game.gui.GetGuiEditor().editorButtons.handlerButtons.SetSkipTutorial();

			game.sessionController.StartUpdateBuildSessionIntervalRoutine();
		} 

		else 
		{
			game.gui.ChangeSubState(GuiSubState.playPlay, false);
			game.StartCoroutine(game.gui.MeasurePlayDuration());
		}

		Debug.Log("Restore scene 13.");

		Debug.LogWarning("[Performance] SceneController.RestoreSceneRoutine() took " + (Time.realtimeSinceStartup - startTime) + " seconds.");
	}


	/// <summary>
	/// Runs synchronously, unlike RestoreSceneRoutine, and loads no bundles, relying on items
	/// already loaded.
	/// </summary>
	public void RestoreSnapshot(SaveGame snapshot)
	{
		game.OnRestoreSnapshot();

		isRestoringSnapshot = true;
		game.saveGameController.currentLoadingSnapshot = snapshot;

		// Starts with every asset in the scene; each one matched by a snapshot entry is struck
		// off, and whatever remains is removed.
		List<X_Asset> assetsToCheck = new List<X_Asset>();

		foreach(X_Asset asset in game.assets.assets)
		{
			assetsToCheck.Add(asset);
		}

		isLoadingAssets = true;

		foreach(SaveGameSceneAsset sceneAsset in snapshot.assetsInScene)
		{
			X_Asset asset = SetupSceneAsset(sceneAsset);
			// A null return, from a blueprint or style entry, strikes nothing off.
			if(asset != null) assetsToCheck.Remove(asset);
		}

		isLoadingAssets = false;

		// remove assets which are not stored in the snapshot
		foreach(X_Asset asset in assetsToCheck)
		{
			game.assets.RemoveAsset(asset);
		}

		assetsToCheck.Clear();

		foreach(X_Asset asset in game.assets.assets)
		{
			asset._rigidbody.constraints = asset.defaultRigidbodyConstraints;
		}

		SetupSceneAssetPowers(snapshot);
		SetupStackedSceneAssets(snapshot);

		// Setup blueprint and style
		X_Blueprint blueprint = game.assets.blueprintAsset;
		if(blueprint != null) {
			blueprint.Initialization(game, -1);
		}

		X_Style style = game.assets.styleAsset;
		if(style != null) {
			style.Initialization(game, -1);
		}

		// Setup current player asset
		if(snapshot.currentPlayerAsset != 0)
		{
			game.assets.SetPlayerAsset(game.assets.GetAssetById(snapshot.currentPlayerAsset));
		}
		else if(game.assets.playerAssets.Count > 0)
		{
			game.assets.SetPlayerAsset(game.assets.playerAssets[game.assets.playerAssets.Count -1]);
		}

		// Reset data
		game.saveGameController.snapshot = null;
		game.saveGameController.currentLoadingSaveGame = null;

		isRestoringSnapshot = false;
		game.saveGameController.currentLoadingSnapshot = null;

		game.scene.RemoveStuff();
	}

	/// <summary>
	/// Returns the placed asset, or null when the entry matches the current blueprint or style or
	/// adds a new blueprint or style. An asset already in the game with the same id is updated in
	/// place. Otherwise the loaded bundle item serves as the template for a new asset carrying the
	/// saved id.
	/// </summary>
	private X_Asset SetupSceneAsset(SaveGameSceneAsset sceneAsset)
	{
		if(game.assets.blueprintAsset && game.assets.blueprintAsset.id == sceneAsset.id) return null; 
		if(game.assets.styleAsset && game.assets.styleAsset.id == sceneAsset.id) return null; 

		X_Asset assetInGame = game.assets.GetAssetById(sceneAsset.id);

		bool isAssetInGame = true;

		if(assetInGame == null) {
			isAssetInGame = false;
			
			var itemToCheck = game.assets.talnovoAssetBundles.GetLoadedItemBySlug(sceneAsset.slug);

			if(itemToCheck is X_Asset) {
				assetInGame = itemToCheck as X_Asset;
			} else if(itemToCheck is X_Blueprint) {
				game.assets.AddBlueprint(itemToCheck as X_Blueprint, sceneAsset.id, true);
				return null;
			} else if(itemToCheck is X_Style) {
				game.assets.AddStyle(itemToCheck as X_Style, sceneAsset.id, true);
				return null;
			}
		}

		X_Asset asset = assetInGame;
		if(!isAssetInGame) 
		{
			asset = game.assets.AddAsset(assetInGame, sceneAsset.position, assetInGame.slug, sceneAsset.id, true);
		}

		if(asset._rigidbody) {
			// Frozen so physics cannot move it while the rest of the scene is placed; callers
			// restore the default constraints afterwards.
			asset._rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		}
		asset.transform.position = sceneAsset.position;

		asset.NotifyInitialRotation(sceneAsset.rotation);
		// Clamped to the current maximum, so a saved 150 with a maximum of 100 gives 100.
		asset.hitpoints = Mathf.Min(sceneAsset.hitpoints, asset.maxHitpoints);
		asset.isDead = sceneAsset.isDead;

		if(!asset.moveable && asset._rigidbody != null) {
			asset._rigidbody.isKinematic = true;

		}

		asset.SetScale(sceneAsset.scale, sceneAsset.targetScale, sceneAsset.createdScale);
		// The saved control index is applied only if it exists: with 3 control sets, index 2 is
		// applied and index 3 is ignored.
		if(asset.assetControls.Count > sceneAsset.activeControlsIndex) {
			asset.SetActiveControls(sceneAsset.activeControlsIndex);
		}
		
		asset.OnRestoreSnapshot();

		return asset;
	}

	/// <summary>
	/// Adds each saved power to the item with the saved id. Missing items are logged, non-asset
	/// items are skipped, and powers for which AddPower returns null are logged.
	/// </summary>
	private void SetupSceneAssetPowers(SaveGame saveGame)
	{
		foreach(SaveGameSceneAsset sceneAsset in saveGame.assetsInScene)
		{
			X_Item asset = game.assets.GetItemById(sceneAsset.id);

			if(asset == null) {
				Debug.LogWarning("Item not found: " + sceneAsset.slug);
				continue;
			}

			if(!(asset is X_Asset)) {
				continue;
			}

			X_Asset assetToCast = asset as X_Asset;

			foreach(SaveGamePower assignedPower in sceneAsset.assignedPowers)
			{
				X_Power assignedPowerInGame = assetToCast.powers.AddPower((X_Power)game.assets.talnovoAssetBundles.GetLoadedItemBySlug(assignedPower.slug));

				if(assignedPowerInGame == null) {
					Debug.LogWarning("Power not found: " + assignedPower.slug);
					continue;
				}
			}
		}
	}

	/// <summary>
	/// Saved holder index b is applied to allEquipmentHolders[b], so the anatomy's holder order
	/// must match the order used when saving. Stacked ids are equipped in saved order, and a
	/// missing item or target is logged and skipped.
	/// </summary>
	private void SetupStackedSceneAssets(SaveGame saveGame)
	{
		for(int i = 0; i < saveGame.assetsInScene.Count; i++)
		{
			var sceneAsset = saveGame.assetsInScene[i];

			for(int b = 0; b < sceneAsset.savedEquipmentHolders.Count; b++) {
				var holder = sceneAsset.savedEquipmentHolders[b];
				for(int o = 0; o < holder.savedStackedItems.Count; o++) {
					var equipmentId = holder.savedStackedItems[o];
					
					var equipment = game.assets.GetAssetById(equipmentId);
					if(equipment == null) {
						Debug.LogWarning("Equipment is null!");
						continue;
					}
					var target = game.assets.GetAssetById(sceneAsset.id);
					if(target == null) {
						Debug.LogWarning("Scene asset is null!");
						continue;
					}

					target.anatomy.allEquipmentHolders[b].Equip(equipment);
				}

			}
		}
	}
}
