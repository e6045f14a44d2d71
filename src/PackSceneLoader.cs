/*
 * Loads a pack into the editor. LoadPack records the slug, switches the GUI to editorPause and
 * starts StartPackSceneRoutine, keeping its handle so StopStartPackSceneRoutine can stop it along
 * with the asset-bundle loading routines. The routine clears the current scene and asset state,
 * loads the required pack items and checks them. On success it adds the pack's blueprint and
 * style, and on error it shows an alert. Either way it returns to editorActive, tells the web view
 * if one exists and starts the build session interval routine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PackSceneLoader : SceneLoader
{
	public string currentLoadedPack;
	private IEnumerator startPackSceneRoutine;

	public void LoadPack(Pack pack)
	{
		currentLoadedPack = pack.slug;

		game.gui.ChangeSubState(GuiSubState.editorPause);

		startPackSceneRoutine = StartPackSceneRoutine(pack);

		game.StartCoroutine(startPackSceneRoutine);
	}

	public void StopStartPackSceneRoutine()
	{
		// Each routine is stopped only if its handle is set.
		if (startPackSceneRoutine != null)
			game.StopCoroutine(startPackSceneRoutine);

		if (game.assets.talnovoAssetBundles.loadAllRequiredAssetBundles != null)
			game.StopCoroutine(game.assets.talnovoAssetBundles.loadAllRequiredAssetBundles);

		if (game.assets.talnovoAssetBundles.loadAllRequiredPowerBundles != null)
			game.StopCoroutine(game.assets.talnovoAssetBundles.loadAllRequiredPowerBundles);
	}

	private IEnumerator StartPackSceneRoutine(Pack pack)
	{
		// Set for the duration of loading and cleared afterwards, on both the success and the
		// error path.
		game.sceneController.isLoadingFromPack = true;

		game.saveGameController.ClearSnapshots();

		game.UnSetCurrentSceneId();

		game.SetCurrentPack(pack);

		// Old items and assets are cleared before the new pack loads.
		game.assets.talnovoAssetBundles.UnloadLoadedItems().ClearLoadedItems();

		game.assets.RemoveAllAssets(false);

		game.gui.GetGuiEditor().editorButtons.inventory.ClearAssetInventory();

		PackItem[] packAssets;

		// This slug takes the full asset list instead of pack.assets.
		if (pack.slug == "alltalnovoassets")
			packAssets = game.assets.talnovoAssetBundles.allTalnovoAssets.ToArray();
		else
			packAssets = pack.assets;

		List<PackItem> requiredAssets = game.assets.talnovoAssetBundles.DefineRequiredPackItems(new PackItem[] { }, packAssets);

		yield return game.assets.StartCoroutine(game.assets.talnovoAssetBundles.LoadListOfAssets(requiredAssets, packAssets));

		string styleAssetSlug = game.GetCurrentPack().styleAssetSlug;
		// The style and blueprint slugs come from the pack just set through SetCurrentPack; both
		// lookups run before the error check.
		X_Style style = (X_Style)game.assets.talnovoAssetBundles.GetLoadedItemBySlug(styleAssetSlug);

		string blueprintAssetSlug = game.GetCurrentPack().blueprintAssetSlug;
		X_Blueprint blueprint = (X_Blueprint)game.assets.talnovoAssetBundles.GetLoadedItemBySlug(blueprintAssetSlug);

		// The result decides between the alert and adding the blueprint and style.
		bool hasError = Core.CheckLoadedItems(requiredAssets.ToArray(),
			game.assets.talnovoAssetBundles.loadedItems.ToArray());

		if (hasError)
		{
			Debug.LogError("There was an error loading assets.");

			game.gui.alertOverlay.SetupForNotification().SetTitle("Oops...").SetMessage("Please update Talnovo to get access.").FadeIn(1.0f);
		}
		else
		{
			game.assets.AddBlueprint(blueprint, -1, true);

			game.assets.AddStyle(style, -1, true);
		}

		game.sceneController.isLoadingFromPack = false;

		game.gui.ChangeSubState(GuiSubState.editorActive);

		// [Talnovo.app.openPackController.packLoadedCallback()]
		if (TalnovoWebView.talnovoWebView != null)
		{
			// Runs the page's callback and then hides the web view; both steps are skipped when no
			// web view exists.
			const string jsExec = "Talnovo.app.openPackController.packLoadedCallback()";
			TalnovoWebView.talnovoWebView.webview.EvaluatingJavaScript(jsExec);

			TalnovoWebView.talnovoWebView.HideWebView();
		}

		game.sessionController.StartUpdateBuildSessionIntervalRoutine();
	}
}
