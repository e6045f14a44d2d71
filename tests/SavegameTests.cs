using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SavegameTests
{
	/// <summary>
	/// Starts the game, asks for the farm pack through a page message and waits, with a bound of
	/// 900, for a new initialised Game in the editor. The saved first instance is what lets the
	/// wait tell the reloaded scene apart from the starting one.
	/// </summary>
	static Game OpenPack(bool online = true)
	{
		Game first = Harness.Start(online);
		TalnovoWebView.talnovoWebView.webview.ReceiveMessage("uniwebview://load_pack?slug=farm");
		Assert.True(Harness.Until(() => Game.game != first && Game.game.isInitialized && Game.game.gui.guiSubState == GuiSubState.editorActive, 900));
		return Game.game;
	}

	/// <summary>
	/// Cold-starts the main scene with the given long-term token already stored in PlayerPrefs, so
	/// startup sees that token. It waits a fixed 30 frames rather than for isInitialized before
	/// reading Game.game.
	/// </summary>
	static Game Launch(string longTermToken)
	{
		Harness.Reset();
		PlayerPrefs.SetString("LongTermToken", longTermToken);
		Scenes.Register();
		SceneManager.LoadScene("Talnovo");
		Engine.Frames(30);
		return Game.game;
	}

	// The engine's message when the app goes to the background (true) or comes back (false).
	static void Pause(Game game, bool paused = true)
	{
		// OnApplicationPause is non-public, so it is reached through reflection. Two frames follow
		// so that work started by the message can run before the caller checks files or state.
		typeof(Game).GetMethod("OnApplicationPause", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(game, new object[] { paused });
		Engine.Frames(2);
	}

	static string SavePath(Game game, string name)
	{
		// Paths are built from the persistent data path alone. An empty name yields the savegames
		// folder itself, which the rolling-screenshot test lists.
		return Path.Combine(Application.persistentDataPath, "TalnovoSavegames", name);
	}

	static string LastJs(string start)
	{
		// Returns the most recent evaluated script that starts with the given call prefix, or null
		// when none has been sent. The delete test relies on that null.
		return TalnovoWebView.talnovoWebView.webview.evaluatedJavaScript.LastOrDefault(js => js.StartsWith(start));
	}

	// Leaves the editor through the page (load_empty_scene), then opens the main menu's savegames panel.
	static Savegames OpenSavegamesPanel()
	{
		// Keeps the current instance so the wait below can detect that the empty-scene message
		// replaced it.
		Game game = Game.game;
		TalnovoWebView.talnovoWebView.webview.ReceiveMessage("uniwebview://load_empty_scene");
		Assert.True(Harness.Until(() => Game.game != game && Game.game.isInitialized, 60));
		// Picks the panel switch by its tag rather than by index, then clicks it. Five frames let
		// the panel build its save buttons.
		Game.game.gui.mainMenuHeader.mainMenuPanelSwitches.First(s => s.CompareTag("MainMenuPanelSavegames")).button.onClick.Invoke();
		Engine.Frames(5);
		return Game.game.gui.guiScenes.savegames;
	}

	// Adds the inventory's item to the scene as the inventory's drag does, then turns it and scales it as the gizmo does.
	static X_Asset Place(Game game, string slug)
	{
		InventoryItem item = game.gui.GetGuiEditor().editorButtons.inventory.GetInventoryItemBySlug(slug);
		// Places the item at a fixed spot with a 90-degree yaw, so the saved transform differs
		// from the default. The 40 frames let placement settle before callers read the transform.
		X_Asset asset = game.assets.AddAsset((X_Asset)item.item, new Vector3(3, 0, -4), slug);
		asset.transform.rotation = Quaternion.Euler(0, 90, 0);
		asset.ScaleRelatively(1f);
		Engine.Frames(40);
		return asset;
	}

	[Fact]
	public void PauseInTheEditorQuickSavesTheSceneAndItsThumbnail()
	{
		Game game = OpenPack();
		X_Asset barrel = Place(game, "x_barrel_01");
		// Pausing while in the editor is what triggers the quick save. The id is read afterwards
		// and names both the .txt JSON and the .jpg thumbnail.
		Pause(game);
		string id = game.GetCurrentSceneId();
		SaveGame saved = JsonUtility.FromJson<SaveGame>(File.ReadAllText(SavePath(game, id + ".txt")));
		Assert.Equal(id, saved.id);
		Assert.Equal("farm", saved.basePack);
		SaveGameSceneAsset entry = saved.assetsInScene.Single(a => a.id == barrel.id);
		Assert.Equal("x_barrel_01", entry.slug);
		// Position, rotation and scale are compared as one tuple, so a mismatch in any of them
		// shows all three.
		Assert.Equal((barrel.transform.position, barrel.transform.rotation, barrel.transform.localScale), (entry.position, entry.rotation, entry.scale));
		// One saved holder is expected for each equipment holder on the asset's anatomy.
		Assert.Equal(barrel.anatomy.allEquipmentHolders.Length, entry.savedEquipmentHolders.Count);
		Assert.Equal(game.controls.cameras.editorCamera.transform.position, saved.editorCameraPosition);
		// A non-zero length shows that thumbnail bytes were written, not just that the file
		// exists.
		Assert.True(new FileInfo(SavePath(game, id + ".jpg")).Length > 0);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void SavegamesPanelAndWebViewListTheSaveAndLoadItIntoPlay()
	{
		Game game = OpenPack();
		Place(game, "x_barrel_01");
		Pause(game);
		string id = game.GetCurrentSceneId();
		// Snapshots each asset's slug and transform, sorted by slug, so the comparison after
		// loading does not depend on asset order.
		var saved = game.assets.assets.Select(a => (a.slug, a.transform.position, a.transform.rotation, a.transform.localScale)).OrderBy(a => a.slug).ToList();
		Savegames panel = OpenSavegamesPanel();
		// Single() also asserts that the quick save is the only save listed.
		LoadSavegameButton button = panel.savegamesHolder.GetComponentsInChildren<LoadSavegameButton>().Single();
		Assert.Equal(id, button.GetSaveGame().id);

		// The page's get_savegames request must produce an updateSavegames call that mentions the
		// id.
		TalnovoWebView.talnovoWebView.webview.ReceiveMessage("uniwebview://get_savegames");
		Engine.Frames(2);
		Assert.Contains(id, LastJs("Talnovo.app.savegamesController.updateSavegames("));

		// The reference is refreshed because opening the panel already loaded a new scene.
		game = Game.game;
		button.button.onClick.Invoke();
		Assert.True(Harness.Until(() => Game.game != game && Game.game.isInitialized && Game.game.gui.guiSubState == GuiSubState.playPlay, 300));
		Assert.Equal(id, Game.game.GetCurrentSceneId());
		// The loaded scene must hold the same assets, with the same slugs and transforms, as
		// before the save.
		Assert.Equal(saved, Game.game.assets.assets.Select(a => (a.slug, a.transform.position, a.transform.rotation, a.transform.localScale)).OrderBy(a => a.slug).ToList());

		game = Game.game;
		// The same save is then loaded by id through a page message. The loaded pack must still be
		// the one the save was made from.
		TalnovoWebView.talnovoWebView.webview.ReceiveMessage("uniwebview://load_savegame?ID=" + id);
		Assert.True(Harness.Until(() => Game.game != game && Game.game.isInitialized && Game.game.gui.guiSubState == GuiSubState.playPlay, 300));
		Assert.Equal("farm", Game.game.GetPackSceneLoader().currentLoadedPack);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void SaveJsonWithoutCameraPositionOrBundleVersionLoadsWithCoreDefaults()
	{
		Game game = Harness.Start();
		LoadSavegameFromJSONButton button = new GameObject("LoadJson").AddComponent<LoadSavegameFromJSONButton>();
		// The JSON leaves out the camera position and asset-bundle version, so the checks below
		// expect defaults on load: a local camera position of (0,0,-5) and bundle version 1.
		button.jsonString = "{\"id\":\"debug-scene\",\"basePack\":\"farm\",\"assetsInScene\":[],\"inventoryAssets\":[],\"inventoryPowers\":[]}";
		button.OnClick();
		Assert.True(Harness.Until(() => game.gui.guiSubState == GuiSubState.playPlay, 300));
		SaveGame loaded = game.sceneController.GetCurrentRestoredSavegame();
		Assert.Equal(new Vector3(0, 0, -5), loaded.cameraLocalPosition);
		Assert.Equal(1, loaded.assetBundleVersion);
		// The default must reach the actual camera transform, not just the restored save data.
		Assert.Equal(new Vector3(0, 0, -5), game.controls.cameras.editorCamera.mainCamera.transform.localPosition);
		Assert.Equal("debug-scene", game.GetCurrentSceneId());
	}

	[Fact]
	public void LongPressDeletesBothFilesAndTheListNoLongerShowsTheSave()
	{
		Game game = OpenPack();
		Pause(game);
		string id = game.GetCurrentSceneId();
		Savegames panel = OpenSavegamesPanel();
		LoadSavegameButton button = panel.savegamesHolder.GetComponentsInChildren<LoadSavegameButton>().Single();
		// A null event starts the press. 30 frames of holding pass before the alert's confirm
		// button is clicked.
		button.OnPointerDown(null);
		Engine.Frames(30);
		Game.game.gui.alertOverlay.confirmButton.onClick.Invoke();
		Engine.Frames(2);
		// Both the JSON and the thumbnail must be gone, and the panel must have no buttons left.
		Assert.False(File.Exists(SavePath(game, id + ".txt")));
		Assert.False(File.Exists(SavePath(game, id + ".jpg")));
		Assert.Empty(panel.savegamesHolder.GetComponentsInChildren<LoadSavegameButton>());
		TalnovoWebView.talnovoWebView.webview.ReceiveMessage("uniwebview://get_savegames");
		Engine.Frames(2);
		// A null result means that no updateSavegames script was evaluated once the only save was
		// deleted.
		Assert.Null(LastJs("Talnovo.app.savegamesController.updateSavegames("));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ShareSendsTheSceneToThePageWhichUploadsItsScreenshot()
	{
		Game game = OpenPack();
		// Clicking share in the editor is expected to write the screenshot jpg and call shareGame.
		// The call's arguments carry the scene JSON with its id and, as quoted string arguments,
		// the id followed by the pack slug.
		game.gui.GetGuiEditor().editorButtons.handlerButtons.shareSceneButton.button.onClick.Invoke();
		Engine.Frames(2);
		string id = game.GetCurrentSceneId();
		string share = LastJs("Talnovo.app.shareGame(");
		Assert.Contains("\"id\":\"" + id + "\"", share);
		Assert.Contains("','" + id + "','farm','", share);
		Assert.True(File.Exists(SavePath(game, id + ".jpg")));

		// The page then asks for that screenshot to be uploaded by id. The answer must be a
		// screenshotUploadCallback with a numeric argument.
		TalnovoWebView.talnovoWebView.webview.ReceiveMessage("uniwebview://upload_screenshot?screenshot_path=" + id);
		Engine.Frames(2);
		Assert.Matches(@"^Talnovo\.app\.shareGameController\.screenshotUploadCallback\(\d+\)$", LastJs("Talnovo.app.shareGameController."));

		// A remote scene with post id 101 and a permalink is fed straight to the upload callback,
		// and 40 frames pass before the tell-your-friends buttons are clicked.
		RemoteScene scene = new RemoteScene();
		scene.scenePostId = 101;
		scene.permalink = "https://game.example/bird-barricade";
		// The list is cleared so the assertion sees only the three links from the buttons, in
		// click order: two share links carrying the permalink and a redirect link built from post
		// id 101.
		Application.openedUrls.Clear();
		ShareScene shareScene = game.gui.GetGuiEditor().shareScene;
		shareScene.DefaultUploadCallback(scene);
		Engine.Frames(40);
		shareScene.tellYourFriendsPanel.facebookButton.onClick.Invoke();
		shareScene.tellYourFriendsPanel.whatsAppButton.onClick.Invoke();
		shareScene.tellYourFriendsPanel.getLinkButton.onClick.Invoke();
		Assert.Equal(new[] { "fb-messenger://share?link=" + scene.permalink, "whatsapp://send?text=" + scene.permalink,
			"https://game.example/api/redirect-deeplink?share_scene=101" }, Application.openedUrls);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TestPlayKeepsFiveRollingScreenshotsThatShareSendsAsBase64()
	{
		Game game = OpenPack();
		// Starting test play and running 600 frames must leave exactly five screenshot files,
		// numbered 0 to 4 in their names. This shows that slots are reused rather than new files
		// being added.
		game.gui.GetGuiEditor().editorButtons.handlerButtons.editorPlayButton.button.onClick.Invoke();
		Engine.Frames(600);
		string id = game.GetCurrentSceneId();
		string[] slots = Enumerable.Range(0, 5).Select(n => "screen_" + id + "_512x512_" + n + ".jpg").ToArray();
		Assert.Equal(slots, Directory.GetFiles(SavePath(game, ""), "screen_*").Select(Path.GetFileName).OrderBy(f => f));

		// TriggerShare is expected to pick slot 2 and embed its bytes as Base64, beside its file
		// name, in the shareGame call.
		game.gui.GetGuiEditor().editorButtons.handlerButtons.shareSceneButton.TriggerShare();
		Engine.Frames(2);
		string base64 = Convert.ToBase64String(File.ReadAllBytes(SavePath(game, slots[2])));
		Assert.Contains("{\"filename\":\"" + slots[2] + "\",\"base64encoded\":\"" + base64 + "\"}", LastJs("Talnovo.app.shareGame("));
		Assert.Empty(Engine.Exceptions);
	}

	static Challenge LatestChallenge(string token)
	{
		// Walks challenge ids upward from 1, posting get_challenge_by_id as the given user, and
		// returns the body of the last id that answered successfully. The first non-success reply
		// ends the walk, and if id 1 already fails the result is null. The calls block on .Result.
		using (System.Net.Http.HttpClient http = new System.Net.Http.HttpClient())
		{
			string found = null;
			for (int id = 1; ; id++)
			{
				System.Net.Http.HttpResponseMessage reply = http.PostAsync(Harness.ServerUrl + "/api/challenges/", new System.Net.Http.FormUrlEncodedContent(new[] {
					new System.Collections.Generic.KeyValuePair<string, string>("long_term_token", token),
					new System.Collections.Generic.KeyValuePair<string, string>("challenges", "get_challenge_by_id"),
					new System.Collections.Generic.KeyValuePair<string, string>("challenge_id", id.ToString()) })).Result;
				if (!reply.IsSuccessStatusCode)
					return found == null ? null : JsonUtility.FromJson<Challenge>(found);
				found = reply.Content.ReadAsStringAsync().Result;
			}
		}
	}

	static InviteAFriend OpenInvite(int postId)
	{
		// Sets the post id on the single-game panel, then clicks a newly created QuickChallenge to
		// open the invite screen. A message is filled in, and the caller supplies the recipient.
		Game.game.gui.guiScenes.singleGamePanel.SetPostId(postId);
		new GameObject("QuickChallenge", typeof(UnityEngine.UI.Button)).AddComponent<QuickChallenge>().button.onClick.Invoke();
		InviteAFriend invite = Game.game.gui.guiScenes.inviteAFriend;
		invite.friendMessageField.inputField.text = "Beat this!";
		return invite;
	}

	[Fact]
	public void QuickChallengeInvitesAFriendFoundByAutocomplete()
	{
		Launch("alice-long-term-token");
		InviteAFriend invite = OpenInvite(101);
		invite.friendEmailFieldSelectButton.button.onClick.Invoke();
		// Typing a partial name must yield exactly one autocomplete result, and clicking it fills
		// in the full name before the invite is submitted.
		invite.friendEmailField.inputField.text = "bo";
		Engine.Frames(10);
		AutoCompleteResult result = invite.friendEmailAutoCompleteList.results.Single();
		Assert.Equal("bob", result.label.text);
		result.button.onClick.Invoke();
		Assert.Equal("bob", invite.friendEmailField.inputField.text);
		invite.submitButton.button.onClick.Invoke();
		Engine.Frames(40);
		// The challenge is read back on the server as the recipient. Its author and scene post id
		// are checked, and the GUI must return to the main menu.
		Challenge challenge = LatestChallenge("bob-long-term-token");
		Assert.Equal("alice", challenge.authorName);
		Assert.Equal(101, challenge.associatedScene.scenePostId);
		Assert.Equal(GuiState.mainMenu, Game.game.gui.guiState);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void InviteWhenNotLoggedInAsksForLogInFirst()
	{
		Harness.Start();
		// Recording the newest challenge first lets the last check show that the submission
		// created nothing. The ids are compared null-safely for the case where no challenge
		// exists.
		Challenge before = LatestChallenge("bob-long-term-token");
		InviteAFriend invite = OpenInvite(101);
		invite.friendEmailField.inputField.text = "bob";
		invite.submitButton.button.onClick.Invoke();
		Engine.Frames(10);
		// Without a login, submitting must route to the user screen with the challenge title on
		// the login panels.
		Assert.Equal(GuiState.user, Game.game.gui.guiState);
		Assert.Equal("Challenge your Friends", Game.game.gui.login.loginMenu.loginMenuPanels.title.text);
		Assert.Equal(before?.challengeId, LatestChallenge("bob-long-term-token")?.challengeId);
	}

	[Fact]
	public void ChallengeListItemAcceptLoadsTheGameAndDeclineIsPosted()
	{
		Launch("alice-long-term-token");
		// Here the recipient is given as an email address rather than picked from autocomplete.
		OpenInvite(103).friendEmailField.inputField.text = "bob@mail.example";
		Game.game.gui.guiScenes.inviteAFriend.submitButton.button.onClick.Invoke();
		Engine.Frames(40);
		Challenge challenge = LatestChallenge("bob-long-term-token");

		Game game = Launch("bob-long-term-token");
		MyChallenges list = game.gui.guiScenes.profile.myChallenges;
		list.AddChallengeButton(challenge);
		// Console output is captured only around the decline click, so the log holds the decline
		// message. The original writer is restored before asserting.
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		list.challengeListItemButtons.Single().declineButton.button.onClick.Invoke();
		Engine.Frames(5);
		Console.SetOut(console);
		Assert.Contains("Challenge " + challenge.challengeId + " declined.", log.ToString());
		Assert.Empty(list.challengeListItemButtons);

		// The same challenge is added again after the decline to test accept. Accepting must load
		// post 103 and record the challenge id as the current one.
		list.AddChallengeButton(challenge);
		list.challengeListItemButtons.Single().acceptButton.button.onClick.Invoke();
		Assert.True(Harness.Until(() => Game.game != game && Game.game.isInitialized && Game.game.gui.guiSubState == GuiSubState.playPlay, 300));
		Assert.Equal(103, SceneHandler.sceneHandler.GetPostId());
		Assert.Equal(challenge.challengeId, PersistentSceneData.persistentSceneData.GetCurrentChallengeId());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ChallengeDeepLinkFetchesTheChallengeAndLoadsItsScene()
	{
		Launch("alice-long-term-token");
		OpenInvite(103).friendEmailField.inputField.text = "bob";
		Game.game.gui.guiScenes.inviteAFriend.submitButton.button.onClick.Invoke();
		Engine.Frames(40);
		Challenge challenge = LatestChallenge("bob-long-term-token");

		Game game = Launch("bob-long-term-token");
		// The challenge id travels in the app link URL, which is read when the app resumes (pause
		// false). The URL is cleared right after the resume call.
		FB.AppLinkUrl = "talnovo://open_talnovo_challenge_" + challenge.challengeId;
		Pause(game, false);
		FB.AppLinkUrl = null;
		Assert.True(Harness.Until(() => Game.game != game && Game.game.isInitialized && Game.game.gui.guiSubState == GuiSubState.playPlay, 300));
		Assert.Equal(103, SceneHandler.sceneHandler.GetPostId());
		Assert.True(PersistentSceneData.IsRunningChallenge());
		Assert.Empty(Engine.Exceptions);
	}
}
