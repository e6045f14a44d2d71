/*
 * Drives the build editor from a started game: packs are opened through web-view messages or the
 * scene handler, then placement, dragging, gestures, handles, undo, test play, tutorial steps,
 * collection sync, the bundle cache and the delete alert are checked. OpenPack sends a load_pack
 * message and waits for the new Game instance to reach editorActive; most tests start from it.
 * Input is simulated through the test Input class: touches as Touch structs, the mouse as a
 * position with button flags. Each input state is set, then frames advance with Engine.Frames so
 * the game reads it, and Input.ResetAll ends the gesture.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class BuildTests
{
	/// <summary>
	/// A storedBundleVersion of 0 leaves PlayerPrefs and the cache untouched; any other value seeds
	/// both before the pack loads.
	/// </summary>
	static Game OpenPack(string slug, int storedBundleVersion = 0)
	{
		Game first = Harness.Start();
		if (storedBundleVersion != 0)
		{
			PlayerPrefs.SetInt("AssetBundleVersion", storedBundleVersion);
			// A cache entry keyed "bundle#" plus the current version shows afterwards whether
			// loading cleared the cache.
			Caching.cachedVersions.Add("bundle#" + Game.assetBundleVersion);
		}
		TalnovoWebView.talnovoWebView.webview.ReceiveMessage("uniwebview://load_pack?slug=" + slug);
		// A new Game instance means the scene was reloaded; the limit is 900, and on timeout the
		// exceptions so far become the failure message.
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
		// After 310 frames the server's build session for this scene id is read back and compared
		// to the expected reply.
		Assert.Equal("10", Harness.Post("/api/", "action", "update_build_session", "token", "YOUR_API_TOKEN", "build_time", "0", "savegame_id", game.GetCurrentSceneId()));
	}

	[Fact]
	public void APackTheUserDoesNotOwnIsNotOffered()
	{
		Game game = Harness.Start();
		ContentItemsSection allPacks = game.gui.brandChannel.GetComponentInChildren<ChannelPacks>(true).allPacks;
		PackChannelContentItem item = (PackChannelContentItem)allPacks.AddChannelContentItem();
		item.Initialization(game);
		// The item is set up with a pack slug that the user doesn't own; pressing it must not
		// leave LoadPack as the scene handler's task, even after 60 frames.
		item.SetupCorrespondingPack("not_owned");
		item.button.onClick.Invoke();
		Engine.Frames(60);
		Assert.NotEqual(SceneHandler.Task.LoadPack, SceneHandler.sceneHandler.GetTask());
	}


	/// <summary>
	/// Places the loaded bird prefab at the given world point and returns the placed asset.
	/// </summary>
	static X_Asset AddBird(Game game, Vector3 position)
	{
		return game.assets.AddAsset((X_Asset)game.assets.talnovoAssetBundles.GetLoadedItemBySlug("x_bird"), position, "x_bird");
	}

	[Fact]
	public void TestPlayPlaysAndStopBringsTheSceneBack()
	{
		Game game = OpenPack("farm");
		X_Asset bird = AddBird(game, new Vector3(1, 0, 2));
		// The count taken before play is the snapshot that stopping must bring back.
		int count = game.assets.assets.Count;
		game.gui.GetGuiEditor().editorButtons.handlerButtons.editorPlayButton.button.onClick.Invoke();
		Engine.Frames(30);
		Assert.Equal(GuiSubState.editorPlay, game.gui.guiSubState);
		// During play the bird is moved and a second bird is added; stopping must undo both.
		bird.transform.position = new Vector3(9, 9, 9);
		AddBird(game, Vector3.zero);
		game.gui.GetGuiEditor().editorPlayStopButton.button.onClick.Invoke();
		Engine.Frames(5);
		Assert.Equal(GuiSubState.editorActive, game.gui.guiSubState);
		Assert.Equal(count, game.assets.assets.Count);
		// The bird is looked up by id, so the check holds whether stopping restores the same
		// object or a new one with that id.
		Assert.Equal(new Vector3(1, 0, 2), game.assets.GetAssetById(bird.id).transform.position);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void UndoRestoresTheSnapshotBefore()
	{
		Game game = OpenPack("farm");
		int count = game.assets.assets.Count;
		((AssetInventoryItem)game.gui.GetGuiEditor().editorButtons.inventory.GetInventoryItemBySlug("x_bird")).Dragging();
		// Dragging places the asset at once: the count rises before any frame runs.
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
		X_Asset bird = AddBird(game, new Vector3(-2, 0, 0));
		Engine.Frames(2);
		// The drag starts half a unit above the bird's base so the touch hits its body, and it is
		// still held when the pointer enters the remove button.
		DragWithFinger(OnScreen(new Vector3(-2, 0.5f, 0)), OnScreen(new Vector3(0, 0, -3)), 5);
		game.gui.GetGuiEditor().editorButtons.handlerButtons.removeButton.OnPointerEnter(null);
		// Releasing the finger over the remove button is what deletes the asset.
		Input.ResetAll();
		Engine.Frames(5);
		Assert.DoesNotContain(bird, game.assets.assets);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheBundleCacheIsClearedOnlyWhenTheStoredVersionDiffers()
	{
		// With the stored version equal to Game.assetBundleVersion the seeded entry survives. With
		// it one lower, say N−1 against N, the cache is emptied and N is written back.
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
		// The elements list names the whole collection: slugs in it get inventory items, and
		// x_appletree, which isn't in it, loses its item.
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
		// The token is stored before the scene loads, so the game starts logged in with it.
		Harness.Reset(true);
		PlayerPrefs.SetString("LongTermToken", "alice-long-term-token");
		Scenes.Register();
		UnityEngine.SceneManagement.SceneManager.LoadScene("Talnovo");
		Engine.Frames(30);
		Game game = Game.game;
		game.GetCurrentUser().itemCollection.Add("x_alien");
		game.UpdateUserItemCollection();
		Engine.Frames(5);
		// The collection is read back from the server by the same token.
		Assert.Contains("x_alien", JsonUtility.FromJson<UserData>(Harness.Post("/account/authenticate/", "long_term_token", "alice-long-term-token")).itemCollection);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void UpdateUserItemCollectionAfterLogoutStopsAtTheLoginCheckWithoutAnError()
	{
		Game game = Harness.Start();
		game.gui.guiScenes.profile.logoutButton.button.onClick.Invoke();
		Engine.Frames(5);
		Assert.False(game.IsUserLoggedIn());
		// With no user logged in, the update must return without an exception.
		game.UpdateUserItemCollection();
		Engine.Frames(5);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ConfirmingTheTutorialStepsEndsTheBlueprintWithRewards()
	{
		Game game = OpenPack("farm");
		X_Blueprint blueprint = game.assets.blueprintAsset;
		// The farm blueprint starts on its first step, and one confirmation finishes it.
		Assert.Same(blueprint.steps[0], blueprint.currentStep);
		game.gui.GetGuiEditor().editorButtons.speechBubble.ClickOk();
		Engine.Frames(5);
		Assert.True(blueprint.IsBlueprintDone());
		Assert.True(game.gui.rewardsOverlay.gameObject.activeSelf);
		// An alpha of 1 means the rewards overlay has fully faded in.
		Assert.Equal(1f, game.gui.rewardsOverlay.canvasGroup.alpha);
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// Touch is a struct: the fields are set on a local copy and that copy is returned.
	/// </summary>
	static Touch Finger(int id, TouchPhase phase, Vector2 position)
	{
		Touch touch = new Touch();
		touch.fingerId = id;
		touch.phase = phase;
		touch.position = position;
		return touch;
	}

	// Where a world point shows on the screen through the scene's editor camera.
	static Vector2 OnScreen(Vector3 world)
	{
		// The depth in z is dropped; touches and mouse positions take x and y only.
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		return new Vector2(p.x, p.y);
	}

	// A finger that goes down on one point, moves to another and stays there for the given frames.
	static void DragWithFinger(Vector2 from, Vector2 to, int frames)
	{
		Input.SetTouches(Finger(0, TouchPhase.Began, from));
		Engine.Frames(1);
		Input.SetTouches(Finger(0, TouchPhase.Moved, to));
		Engine.Frames(frames);
	}

	[Fact]
	public void ASwipeUpFromTheInventoryPlacesTheAssetUnderTheFinger()
	{
		Game game = OpenPack("farm");
		int count = game.assets.assets.Count;
		InventoryItem item = game.gui.GetGuiEditor().editorButtons.inventory.GetInventoryItemBySlug("x_bird");
		PointerEventData swipe = new PointerEventData(game.eventSystem);
		// A delta of a full screen height upwards is what makes the drag count as a swipe up out
		// of the inventory.
		swipe.delta = new Vector2(0, Screen.height);
		swipe.position = OnScreen(new Vector3(2, 0, 3));
		// The finger is held at the swipe's end point, so the asset is placed under it.
		Input.SetTouches(Finger(0, TouchPhase.Moved, swipe.position));
		item.OnBeginDrag(swipe);
		item.OnDrag(swipe);
		item.OnEndDrag(swipe);
		Engine.Frames(5);
		Input.ResetAll();
		Engine.Frames(5);
		Assert.Equal(count + 1, game.assets.assets.Count);
		X_Asset added = game.assets.assets[game.assets.assets.Count - 1];
		Assert.True(added.gameObject.activeSelf);
		// The new asset lands on the ground at the finger's world point, within 0.3 on each axis.
		Assert.Equal(2f, added.transform.position.x, 0.3f);
		Assert.Equal(3f, added.transform.position.z, 0.3f);
		Assert.Equal(0f, added.transform.position.y, 0.3f);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AFingerDragMovesTheAssetToTheFingerAndTheLockButtonLocksIt()
	{
		Game game = OpenPack("farm");
		X_Asset bird = AddBird(game, new Vector3(-2, 0, 0));
		Engine.Frames(2);
		DragWithFinger(OnScreen(new Vector3(-2, 0.5f, 0)), OnScreen(new Vector3(3, 0, 2)), 1);
		// One moved frame is enough to pick the bird up: it is the dragged asset and sits on the
		// drag layer.
		Assert.Same(bird, game.controls.selectAndDrag.draggedAsset);
		Assert.Equal(X_Assets.AssetDragLayer, bird.GetLayer());
		Engine.Frames(30);
		Input.ResetAll();
		// Thirty frames bring the bird within one unit of the finger's point; the asset layer and
		// cleared drag state are checked one frame after release.
		Assert.InRange(Vector3.Distance(new Vector3(3, 0, 2), bird.transform.position), 0f, 1f);
		Engine.Frames(1);
		Assert.Equal(X_Assets.AssetLayer, bird.GetLayer());
		Assert.Null(game.controls.selectAndDrag.draggedAsset);
		// The lock button is built at run time; the frame after it lets Unity run its Start before
		// the click.
		LockToggleButton lockButton = new GameObject("LockToggleButton", typeof(Image), typeof(Button), typeof(LockToggleButton)).GetComponent<LockToggleButton>();
		Engine.Frames(1);
		lockButton.button.onClick.Invoke();
		Assert.True(bird.isLocked && bird.GetComponent<Rigidbody>().isKinematic);
		lockButton.button.onClick.Invoke();
		Assert.False(bird.isLocked || bird.GetComponent<Rigidbody>().isKinematic);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AnAssetLetGoWhileTheFingerMovesComesToRestNearWhereItWasLetGo()
	{
		Game game = OpenPack("space");
		X_Asset rocket = game.assets.AddAsset((X_Asset)game.assets.talnovoAssetBundles.GetLoadedItemBySlug("x_rocket"), new Vector3(-3, 0, 2), "x_rocket");
		Engine.Frames(2);
		Vector2 finger = OnScreen(new Vector3(-3, 0.5f, 2));
		Input.SetTouches(Finger(0, TouchPhase.Began, finger));
		// Forty frames at 4 by 2 pixels each move the finger 160 by 80 pixels, so the rocket still
		// has speed when it is let go.
		for (int i = 0; i < 40; i++)
		{
			Engine.Frames(1);
			finger += new Vector2(4, 2);
			Input.SetTouches(Finger(0, TouchPhase.Moved, finger));
		}
		Engine.Frames(1);
		Input.ResetAll();
		Vector3 letGo = rocket.transform.position;
		Assert.True(rocket.GetComponent<Rigidbody>().velocity.magnitude > 1f);
		Engine.Frames(60);
		Vector3 rest = rocket.transform.position;
		// The rocket may drift at most 1.5 units after release; a second wait of 60 frames must
		// leave it exactly where it stopped.
		Assert.InRange(Vector3.Distance(letGo, rest), 0f, 1.5f);
		Engine.Frames(60);
		Assert.Equal(rest, rocket.transform.position);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheTwoFingerGestureMovesTheCameraOrTurnsAndScalesTheAssetHeldInItsBounds()
	{
		Game game = OpenPack("farm");
		TalnovoTouchController touch = game.controls.talnovoTouchController;
		X_Asset bird = AddBird(game, new Vector3(0, 0, 5));
		game.controls.selectAndDrag.SelectAsset(bird);
		Engine.Frames(2);
		TalnovoTouchgizmos bounds = game.gui.GetGuiEditor().editorButtons.touchgizmos;
		// Both fingers start at the middle of the selected asset's screen bounds, which puts
		// selection into transformation mode instead of camera control.
		Vector2 inside = (bounds.assetUpperLeftBound + bounds.assetLowerRightBound) / 2;
		Vector3 scale = bird.createdScale;
		Vector3 cameraAt = Camera.main.transform.position;
		Input.SetTouches(Finger(0, TouchPhase.Began, inside), Finger(1, TouchPhase.Began, inside));
		Engine.Frames(1);
		Assert.True(game.controls.selectAndDrag.transformationMode);
		Input.SetTouches(Finger(0, TouchPhase.Moved, inside), Finger(1, TouchPhase.Moved, inside));
		// The gesture is raised directly with a move, a rotation and a scale; while the asset is
		// held, only the asset changes and the camera stays put.
		touch.ManipulationGesture.RaiseTransformed(new Vector3(5, 5, 0), -20, 1.5f);
		Engine.Frames(10);
		Assert.Equal(15f, bird.transform.rotation.eulerAngles.y, 1);
		Assert.True(bird.createdScale.x > scale.x);
		Assert.Equal(cameraAt, Camera.main.transform.position);
		Input.ResetAll();
		Engine.Frames(1);
		// After the fingers lift, the same kind of gesture with no turn or scale must move the
		// camera by a visible but bounded amount.
		touch.ManipulationGesture.RaiseTransformed(new Vector3(5, 5, 0), 0, 1);
		Engine.Frames(1);
		Assert.InRange((Camera.main.transform.position - cameraAt).magnitude, 0.01f, 100f);
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// The mouse goes to the start height, the handle is clicked to grab it, the mouse moves to the
	/// end height, and the button is released, each step on its own frame.
	/// </summary>
	static void DragHandle(Gizmo handle, float fromY, float toY)
	{
		Input.mousePosition = new Vector3(0, fromY, 0);
		Engine.Frames(1);
		handle.GetComponent<Button>().onClick.Invoke();
		Input.mousePosition = new Vector3(0, toY, 0);
		Engine.Frames(1);
		Input.SetMouseButtonUp(0, true);
		Engine.Frames(1);
		Input.ResetAll();
	}

	/// <summary>
	/// Press and release fall on separate frames, as with a real click.
	/// </summary>
	static void ClickOn(Vector3 world)
	{
		Input.mousePosition = OnScreen(world);
		Input.SetMouseButtonDown(0, true);
		Engine.Frames(1);
		Input.SetMouseButtonDown(0, false);
		Input.SetMouseButtonUp(0, true);
		Engine.Frames(1);
		Input.ResetAll();
	}

	[Fact]
	public void TheRotateAndScaleHandlesTurnAndScaleTheSelectedAsset()
	{
		Game game = OpenPack("farm");
		// The developer's Inspector toggle: mouse mode, copied as Controls.Initialization copies it.
		game.switchMouseTouch.useMouse = true;
		game.controls.useMouse = true;
		game.controls.selectAndDrag.Initialization(game);
		X_Asset bird = AddBird(game, new Vector3(3, 0, 2));
		TalnovoGizmos gizmos = game.gui.GetGuiEditor().editorButtons.gizmos;
		// Clicks on the bird: the first selects it, the next turns to the next handle.
		ClickOn(new Vector3(3, 0.5f, 2));
		Assert.True(gizmos.rotationGizmo.image.enabled && !gizmos.scaleGizmo.image.enabled);
		// Dragging the rotation handle 20 pixels down turns the bird to 15 degrees about y, and
		// releasing ends the drag.
		DragHandle(gizmos.rotationGizmo, 100, 80);
		Assert.Equal(15f, bird.transform.rotation.eulerAngles.y, 1);
		Assert.False(gizmos.rotationGizmo.dragging);
		Vector3 scale = bird.createdScale;
		// From the rotation handle two more clicks reach the scale handle.
		ClickOn(new Vector3(3, 0.5f, 2));
		ClickOn(new Vector3(3, 0.5f, 2));
		Assert.True(gizmos.scaleGizmo.image.enabled && !gizmos.rotationGizmo.image.enabled);
		// Dragging the scale handle upwards enlarges the bird's created scale.
		DragHandle(gizmos.scaleGizmo, 100, 130);
		Assert.True(bird.createdScale.x > scale.x);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void HelpRepeatsTheStepAndSkipRemovesTheBlueprint()
	{
		Game game = OpenPack("farm");
		X_Blueprint blueprint = game.assets.blueprintAsset;
		HandlerButtons handlerButtons = game.gui.GetGuiEditor().editorButtons.handlerButtons;
		Text bubble = game.gui.GetGuiEditor().editorButtons.speechBubble.GetComponentInChildren<Text>();
		// The bubble is emptied first, so its text afterwards can only come from the help button.
		bubble.text = "";
		handlerButtons.CallHelpButton();
		Assert.Equal(blueprint.currentStep.talk, bubble.text);
		handlerButtons.PressedSkipTutorial();
		Engine.Frames(5);
		Assert.True(blueprint.IsBlueprintDone());
		// Skipping ends the blueprint and leaves no asset in the scene.
		Assert.Empty(game.assets.assets);
		Assert.Empty(Engine.Exceptions);
	}
	[Fact]
	public void PlacingTheAskedAssetOnItsGhostAdvancesTheStep()
	{
		Game game = OpenPack("space");
		X_Blueprint blueprint = game.assets.blueprintAsset;
		// Two confirmations bring the space blueprint to step index 2, which asks for an asset on
		// a ghost.
		for (int i = 0; i < 2; i++)
		{
			game.gui.GetGuiEditor().editorButtons.speechBubble.ClickOk();
			Engine.Frames(5);
		}
		StepAsset step = (StepAsset)blueprint.steps[2];
		Assert.Same(step, blueprint.currentStep);
		Assert.Equal(new Vector3(-6, 0, -2), step.assetGhost.transform.position);
		X_Asset rocket = game.assets.AddAsset((X_Asset)game.assets.talnovoAssetBundles.GetLoadedItemBySlug("x_rocket"), new Vector3(-2, 0, -2), "x_rocket");
		Engine.Frames(2);
		// The rocket is dragged close to the ghost but not onto it, and the step stays open while
		// the finger is down.
		DragWithFinger(OnScreen(new Vector3(-2, 0.5f, -2)), OnScreen(new Vector3(-5.8f, 0, -2.1f)), 30);
		Assert.False(step.completed);
		Input.ResetAll();
		Engine.Frames(5);
		// On release the rocket snaps exactly onto the ghost, which completes the step and moves
		// on to the next one.
		Assert.Equal(step.assetGhost.transform.position, rocket.transform.position);
		Assert.True(step.completed);
		Assert.Same(blueprint.steps[3], blueprint.currentStep);
		Assert.Empty(Engine.Exceptions);
	}
	[Fact]
	public void AnAssetsMountActionShowsItsNoteNearThePlayerAndPressingItMounts()
	{
		Game game = OpenPack("farm");
		X_Asset barrelPrefab = (X_Asset)game.assets.talnovoAssetBundles.GetLoadedItemBySlug("x_barrel_01");
		// The prefab is given a single Mount action before it is placed, so the placed barrel
		// carries it.
		barrelPrefab.playerActions = new[] { new PlayerAction { actionType = PlayerAction.ActionType.Mount } };
		X_Asset barrel = game.assets.AddAsset(barrelPrefab, new Vector3(1, 0, 0), "x_barrel_01");
		X_Asset bird = AddBird(game, Vector3.zero);
		ActionNote note = barrel.actionNote;
		Assert.Same(game.gui.interactives.actionNotes.transform, note.transform.parent);
		Engine.Frames(2);
		// In the editor the note is hidden, with its visual at zero scale.
		Assert.Equal(Vector3.zero, note.visual.transform.localScale);
		game.gui.GetGuiEditor().editorButtons.handlerButtons.editorPlayButton.button.onClick.Invoke();
		Engine.Frames(30);
		// The bird becomes the player one unit from the barrel, and the note scales up near it.
		game.assets.SetPlayerAsset(bird);
		Engine.Frames(5);
		Assert.True(note.visual.transform.localScale.x > 0.9f);
		note.OnPressed();
		Engine.Frames(2);
		// After mounting, the barrel becomes the player asset, the note hides again and the
		// dismount helper shows.
		Assert.Same(bird, barrel.mountedAssetOnMe);
		Assert.Same(barrel, game.assets.currentPlayerAsset);
		Assert.Equal(Vector3.zero, note.visual.transform.localScale);
		Assert.True(((ActionNoteHelper_Dismount)barrel.actionNoteHelper).GetComponent<Image>().enabled);
		Assert.Empty(Engine.Exceptions);
	}

	static int CountOf(Game game, string slug)
	{
		return game.assets.assets.FindAll(a => a.slug == slug).Count;
	}

	/// <summary>
	/// The key is down for exactly one frame, then two more frames let the game act on it.
	/// </summary>
	static void PressKey(string key)
	{
		Input.SetKeyDown(key, true);
		Engine.Frame();
		Input.SetKeyDown(key, false);
		Engine.Frames(2);
	}

	[Fact]
	public void InTheCreatorSceneWithAMouseTheKeysCVXCloneRandomiseAndDelete()
	{
		Harness.Reset();
		Scenes.Register();
		UnityEngine.SceneManagement.SceneManager.LoadScene("TalnovoCreator");
		Engine.Frames(30);
		// The creator scene has no web view: the pack goes to the scene handler as load_pack hands it on.
		Game first = Game.game;
		SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadPack);
		SceneHandler.sceneHandler.SetPackString(JsonUtility.ToJson(first.GetPackBySlug("farm")));
		SceneHandler.sceneHandler.CallSceneHandler();
		Assert.True(Harness.Until(() => Game.game != first && Game.game.isInitialized && Game.game.gui.guiSubState == GuiSubState.editorActive, 900), string.Join("\n", Engine.Exceptions));
		Game game = Game.game;
		Assert.Equal("TalnovoCreator", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		// The developer's Inspector toggle: mouse mode, copied as Controls.Initialization copies it.
		game.switchMouseTouch.useMouse = true;
		game.controls.useMouse = true;
		game.controls.selectAndDrag.Initialization(game);
		X_Asset bird = AddBird(game, new Vector3(2, 0, 2));
		game.controls.selectAndDrag.SelectAsset(bird);
		int birds = CountOf(game, "x_bird");
		PressKey("c");
		Assert.Equal(birds + 1, CountOf(game, "x_bird"));
		// The clone is the new selection, so the keys below act on it and not on the original
		// bird.
		X_Asset clone = game.controls.selectAndDrag.GetSelectedAsset();
		Assert.NotSame(bird, clone);
		Vector3 position = clone.transform.position;
		Quaternion rotation = clone.transform.rotation;
		// OnCreatorRandomize has an empty body: v changes nothing.
		PressKey("v");
		Assert.Equal(birds + 1, CountOf(game, "x_bird"));
		Assert.Equal(position, clone.transform.position);
		Assert.Equal(rotation, clone.transform.rotation);
		// x deletes the selected clone and leaves the original bird in place.
		PressKey("x");
		Assert.DoesNotContain(clone, game.assets.assets);
		Assert.Contains(bird, game.assets.assets);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheDeleteButtonOpensTheAlertToConfirmAndCancelReenablesIt()
	{
		Game game = OpenPack("farm");
		// The delete button is built at run time with its alert title and message; one frame lets
		// Unity run its Start.
		DeleteButton delete = new GameObject("DeleteButton", typeof(Image), typeof(Button), typeof(DeleteButton)).GetComponent<DeleteButton>();
		delete.title = "Delete?";
		delete.message = "The asset will be removed.";
		Engine.Frames(1);
		AlertOverlay alert = game.gui.alertOverlay;
		delete.button.onClick.Invoke();
		// Forty frames let the alert fade in to full alpha.
		Engine.Frames(40);
		Assert.True(alert.gameObject.activeSelf);
		Assert.Equal(1f, alert.canvasGroup.alpha);
		Assert.Equal("Delete?", alert.title.text);
		Assert.Equal("The asset will be removed.", alert.message.text);
		Assert.True(alert.confirmButton.gameObject.activeSelf && alert.cancelButton.gameObject.activeSelf);
		Assert.False(alert.okButton.gameObject.activeSelf);
		// The button is disabled by hand so the test can see cancel enable it again.
		delete.button.interactable = false;
		alert.cancelButton.onClick.Invoke();
		Engine.Frames(2);
		Assert.True(delete.button.interactable);
		// Cancel takes the alert back down to its minimum alpha.
		Assert.Equal(alert.minAlpha, alert.canvasGroup.alpha);
		Assert.Empty(Engine.Exceptions);
	}
}
