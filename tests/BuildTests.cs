using System.Collections.Generic;
using System.Net.Http;
using UnityEngine;
using Xunit;

public class BuildTests
{
	static Game OpenPack(string slug, int storedBundleVersion = 0)
	{
		Game first = Harness.Start();
		if (storedBundleVersion != 0)
		{
			PlayerPrefs.SetInt("AssetBundleVersion", storedBundleVersion);
			Caching.cachedVersions.Add("bundle#" + Game.assetBundleVersion);
		}
		TalnovoWebView.talnovoWebView.webview.ReceiveMessage("uniwebview://load_pack?slug=" + slug);
		Assert.True(Harness.Until(() => Game.game != first && Game.game.isInitialized && Game.game.gui.guiSubState == GuiSubState.editorActive, 900), string.Join("\n", Engine.Exceptions));
		return Game.game;
	}

	[Fact]
	public void LoadPackFillsTheInventoryPlacesBlueprintAndStyleAndOpensTheEditor()
	{
		Game game = OpenPack("farm");
		Engine.Frames(5);
		Assert.Empty(Engine.Exceptions);
		Inventory inventory = game.gui.GetGuiEditor().editorButtons.inventory;
		Assert.NotNull(inventory.GetInventoryItemBySlug("x_bird"));
		Assert.NotNull(inventory.GetInventoryItemBySlug("x_appletree"));
		Assert.IsType<X_Blueprint_FroggyFarm>(game.assets.blueprintAsset);
		Assert.IsType<X_Style_Spring>(game.assets.styleAsset);
		Assert.Contains("Talnovo.app.openPackController.packLoadedCallback()", TalnovoWebView.talnovoWebView.webview.evaluatedJavaScript);
		((AssetInventoryItem)inventory.GetInventoryItemBySlug("x_bird")).Dragging();
		Engine.Frames(310);
		Assert.Equal("10", Post("/api/", "action", "update_build_session", "token", "YOUR_API_TOKEN", "build_time", "0", "savegame_id", game.GetCurrentSceneId()));
	}

	[Fact]
	public void APackTheUserDoesNotOwnIsNotOffered()
	{
		Game game = Harness.Start();
		ContentItemsSection allPacks = game.gui.brandChannel.GetComponentInChildren<ChannelPacks>(true).allPacks;
		PackChannelContentItem item = (PackChannelContentItem)allPacks.AddChannelContentItem();
		item.Initialization(game);
		item.SetupCorrespondingPack("not_owned");
		item.button.onClick.Invoke();
		Engine.Frames(60);
		Assert.NotEqual(SceneHandler.Task.LoadPack, SceneHandler.sceneHandler.GetTask());
	}

	static string Post(string path, params string[] fields)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		for (int i = 0; i < fields.Length; i += 2)
			form[fields[i]] = fields[i + 1];
		using (HttpClient http = new HttpClient())
			return http.PostAsync(Harness.ServerUrl + path, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
	}

	static X_Asset AddBird(Game game, Vector3 position)
	{
		return game.assets.AddAsset((X_Asset)game.assets.talnovoAssetBundles.GetLoadedItemBySlug("x_bird"), position, "x_bird");
	}

	[Fact]
	public void TestPlayPlaysAndStopBringsTheSceneBack()
	{
		Game game = OpenPack("farm");
		X_Asset bird = AddBird(game, new Vector3(1, 0, 2));
		int count = game.assets.assets.Count;
		game.gui.GetGuiEditor().editorButtons.handlerButtons.editorPlayButton.button.onClick.Invoke();
		Engine.Frames(30);
		Assert.Equal(GuiSubState.editorPlay, game.gui.guiSubState);
		bird.transform.position = new Vector3(9, 9, 9);
		AddBird(game, Vector3.zero);
		game.gui.GetGuiEditor().editorPlayStopButton.button.onClick.Invoke();
		Engine.Frames(5);
		Assert.Equal(GuiSubState.editorActive, game.gui.guiSubState);
		Assert.Equal(count, game.assets.assets.Count);
		Assert.Equal(new Vector3(1, 0, 2), game.assets.GetAssetById(bird.id).transform.position);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void UndoRestoresTheSnapshotBefore()
	{
		Game game = OpenPack("farm");
		int count = game.assets.assets.Count;
		((AssetInventoryItem)game.gui.GetGuiEditor().editorButtons.inventory.GetInventoryItemBySlug("x_bird")).Dragging();
		Assert.Equal(count + 1, game.assets.assets.Count);
		game.gui.GetGuiEditor().editorButtons.handlerButtons.undoButton.button.onClick.Invoke();
		Engine.Frames(5);
		Assert.Equal(count, game.assets.assets.Count);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AnAssetReleasedOverTheRemoveButtonIsDeleted()
	{
		Game game = OpenPack("farm");
		X_Asset bird = AddBird(game, Vector3.one);
		game.controls.selectAndDrag.draggedAsset = bird;
		game.controls.selectAndDrag.StartDragging();
		game.gui.GetGuiEditor().editorButtons.handlerButtons.removeButton.OnPointerEnter(null);
		Input.SetMouseButtonUp(0, true);
		Engine.Frames(5);
		Input.ResetAll();
		Assert.DoesNotContain(bird, game.assets.assets);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheBundleCacheIsClearedOnlyWhenTheStoredVersionDiffers()
	{
		OpenPack("farm", Game.assetBundleVersion);
		Assert.NotEmpty(Caching.cachedVersions);
		OpenPack("farm", Game.assetBundleVersion - 1);
		Assert.Empty(Caching.cachedVersions);
		Assert.Equal(Game.assetBundleVersion, PlayerPrefs.GetInt("AssetBundleVersion"));
	}

	[Fact]
	public void LoadElementsSyncsTheInventoryWithTheCollection()
	{
		Game game = OpenPack("farm");
		TalnovoWebView.talnovoWebView.webview.ReceiveMessage("uniwebview://load_elements?elements={\"elements\":[\"x_bird\",\"x_alien\"]}");
		Assert.True(Harness.Until(() => TalnovoWebView.talnovoWebView.webview.evaluatedJavaScript.Contains("Talnovo.app.collection.loadElementsComplete()"), 300));
		Inventory inventory = game.gui.GetGuiEditor().editorButtons.inventory;
		Assert.NotNull(inventory.GetInventoryItemBySlug("x_alien"));
		Assert.NotNull(inventory.GetInventoryItemBySlug("x_bird"));
		Assert.Null(inventory.GetInventoryItemBySlug("x_appletree"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void UpdateUserItemCollectionPostsTheCollectionToUpdateUser()
	{
		Harness.Reset(true);
		PlayerPrefs.SetString("LongTermToken", "alice-long-term-token");
		Scenes.Register();
		UnityEngine.SceneManagement.SceneManager.LoadScene("Talnovo");
		Engine.Frames(30);
		Game game = Game.game;
		game.GetCurrentUser().itemCollection.Add("x_alien");
		game.UpdateUserItemCollection();
		Engine.Frames(5);
		Assert.Contains("x_alien", JsonUtility.FromJson<UserData>(Post("/account/authenticate/", "long_term_token", "alice-long-term-token")).itemCollection);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ConfirmingTheTutorialStepsEndsTheBlueprintWithRewards()
	{
		Game game = OpenPack("farm");
		X_Blueprint blueprint = game.assets.blueprintAsset;
		Assert.Same(blueprint.steps[0], blueprint.currentStep);
		game.gui.GetGuiEditor().editorButtons.speechBubble.ClickOk();
		Engine.Frames(5);
		Assert.True(blueprint.IsBlueprintDone());
		Assert.True(game.gui.rewardsOverlay.gameObject.activeSelf);
		Assert.Equal(1f, game.gui.rewardsOverlay.canvasGroup.alpha);
		Assert.Empty(Engine.Exceptions);
	}
}
