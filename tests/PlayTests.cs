using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class PlayTests
{
	/// <summary>
	/// An unterminated asset object: id 1 at (1,0,2), identity rotation, unit scale and 100
	/// hitpoints. It stops inside assignedPowers, so callers append zero or more Power objects and
	/// then "]}" to close it, e.g. Bird + Power("X_FailWhenDead") + "]}".
	/// </summary>
	const string Bird = "{\"id\":1,\"assetName\":\"X_Bird\",\"slug\":\"x_bird\",\"position\":{\"x\":1,\"y\":0,\"z\":2},\"rotation\":{\"x\":0,\"y\":0,\"z\":0,\"w\":1},\"scale\":{\"x\":1,\"y\":1,\"z\":1},\"hitpoints\":100,\"assignedPowers\":[";

	static string Power(string name)
	{
		// The slug is the lowercased name, e.g. "X_Explode" gives "x_explode".
		return "{\"assetName\":\"" + name + "\",\"slug\":\"" + name.ToLower() + "\"}";
	}

	// A shared game opened from the web view (load_game), played until playPlay.
	static Game Play(string assets)
	{
		Game first = Harness.Start();
		GameData data = new GameData();
		data.ID = 101;
		data.title = "Test";
		// currentPlayerAsset 1 makes the Bird (id 1) the player. scene_data is a JSON string
		// inside GameData, so the assets are escaped by ToJson and then again by EscapeDataString
		// for the message URL.
		data.scene_data = "{\"assetBundleVersion\":62,\"currentPlayerAsset\":1,\"inventoryAssets\":[],\"inventoryPowers\":[],\"assetsInScene\":[" + assets + "]}";
		TalnovoWebView.talnovoWebView.webview.ReceiveMessage("uniwebview://load_game?current_highscore=0&game_data=" + Uri.EscapeDataString(JsonUtility.ToJson(data)));
		// Loading replaces Game.game, so the wait requires a different, initialized instance in
		// playPlay, allowing up to 900 frames.
		Assert.True(Harness.Until(() => Game.game != first && Game.game.isInitialized && Game.game.gui.guiSubState == GuiSubState.playPlay, 900));
		return Game.game;
	}

	static int Plays(int postId)
	{
		using HttpClient http = new HttpClient();
		string json = http.PostAsync(Harness.ServerUrl + "/api/get-scenes/", new FormUrlEncodedContent(new Dictionary<string, string> { { "get_all_scenes", "10" } })).Result.Content.ReadAsStringAsync().Result;
		return JsonUtility.FromJson<ScenesWrapper>(json).scenes.First(s => s.scenePostId == postId).plays;
	}

	[Fact]
	public void ACommunityTileLoadsTheSharedGameIntoPlayAndRegistersThePlaySession()
	{
		Game first = Harness.Start();
		Community community = first.gui.guiScenes.community;
		community.LoadPanel();
		Assert.True(Harness.Until(() => community.sceneButtons.Count > 0 && community.sceneButtons[0].button.interactable));
		int plays = Plays(101);
		community.sceneButtons.OfType<GameSceneButton>().First(b => b.GetPostId() == 101).OnClick();
		Assert.True(Harness.Until(() => Game.game != first && Game.game.isInitialized && Game.game.gui.guiSubState == GuiSubState.playPlay, 900));
		X_Asset barricade = Game.game.assets.GetAssetById(2);
		Assert.IsType<X_Barricade>(barricade);
		Assert.Equal(new Vector3(6, 0, 2), barricade.transform.position);
		// (0, 0.7071068, 0, 0.7071068) is a 90 degree turn about y, since 0.7071068 is both sin 45
		// and cos 45.
		Assert.Equal(new Quaternion(0, 0.7071068f, 0, 0.7071068f), barricade.transform.rotation);
		Assert.IsType<X_Explode>(Game.game.assets.GetAssetById(3).powers.GetPowerBySlug("x_explode"));
		Assert.IsType<X_Style_Blue>(Game.game.assets.styleAsset);
		Assert.IsType<X_Bird>(Game.game.assets.currentPlayerAsset);
		// Ending the session with a failure, then 3 frames, lets the play be reported, raising the
		// count by one.
		Game.game.gui.CallFailure();
		Engine.Frames(3);
		Assert.Equal(plays + 1, Plays(101));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ASceneWithANewerAssetBundleVersionIsNotOffered()
	{
		using HttpListener server = new HttpListener();
		// A one-off server on a fixed local port. Any path containing "authenticate" gets "1", and
		// every other request gets the scene list. The thread's loop ends when disposing the
		// listener makes GetContext throw.
		server.Prefixes.Add("http://127.0.0.1:5391/");
		server.Start();
		string scene = "{\"scenePostId\":7,\"sceneString\":\"{\\\"assetBundleVersion\\\":VERSION}\"}";
		// The list holds post 8 with bundle version 63 and post 7 with version 62; the Play
		// helper's scenes use 62.
		string reply = "{\"scenesCount\":2,\"scenes\":[" + scene.Replace("VERSION", "63").Replace(":7", ":8") + "," + scene.Replace("VERSION", "62") + "]}";
		new Thread(() => { try { while (true) { HttpListenerContext c = server.GetContext(); byte[] b = Encoding.UTF8.GetBytes(c.Request.Url.AbsolutePath.Contains("authenticate") ? "1" : reply); c.Response.OutputStream.Write(b, 0, b.Length); c.Response.Close(); } } catch (Exception) { } }).Start();
		Game game = Harness.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:5391");
		game.gui.guiScenes.community.LoadPanel();
		Engine.Frames(30);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", Harness.ServerUrl);
		// Expects three buttons, all for post 7, and none for the version-63 post 8.
		Assert.Equal(new[] { 7, 7, 7 }, game.gui.guiScenes.community.sceneButtons.Select(b => ((GameSceneButton)b).GetPostId()));
	}

	[Fact]
	public void ASwipeMovesTheRunnerOneTrackAsideWhileItRunsOn()
	{
		Game game = Play(Bird + Power("X_Controls_Runner") + "]}");
		X_Asset bird = game.assets.currentPlayerAsset;
		Engine.Frames(2);
		// The swipe begins at the touch's default position and ends at (Screen.width, 0): a
		// full-width move to the right.
		Touch swipe = new Touch();
		swipe.phase = TouchPhase.Began;
		Input.SetTouches(swipe);
		Engine.Frame();
		swipe.phase = TouchPhase.Ended;
		swipe.position = new Vector2(Screen.width, 0);
		Input.SetTouches(swipe);
		Engine.Frame();
		Input.ResetAll();
		// z is sampled after the swipe, so the check shows the runner still moving forward while
		// it shifts to x 1.75.
		float z = bird.transform.position.z;
		Engine.Frames(3);
		Assert.Equal(1.75f, bird.transform.position.x, 3);
		Assert.True(bird.transform.position.z > z);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void APlayerEnteringTheGoalWins()
	{
		// Asset places the goal at x 1 like the bird, at z 5 against the bird's z 2, so holding up
		// walks straight into it.
		Game game = Play(Bird + Power("X_Controls_Joystick_Birdview") + "]}" + Asset(2, "X_Barricade", 5, "X_WinWhenEntered"));
		Assert.True(WalkUntil(game, () => game.gui.guiSubState == GuiSubState.playVictory));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void APlayerThatDiesFails()
	{
		Game game = Play(Bird + Power("X_FailWhenDead") + "]}");
		// Hitpoints are set directly; 2 frames let X_FailWhenDead switch the GUI to failure.
		game.assets.GetAssetById(1).hitpoints = 0;
		Engine.Frames(2);
		Assert.Equal(GuiSubState.playFailure, game.gui.guiSubState);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void VictoryShowsItsScoreAndPlayAgainRestoresTheScene()
	{
		Game game = Play(Bird + "]}");
		X_Asset bird = game.assets.GetAssetById(1);
		// The bird is moved away so that Play again has to restore its scene position (1,0,2).
		bird.transform.position = new Vector3(9, 9, 9);
		game.gui.CallVictory("Score: 7");
		Engine.Frames(60);
		Assert.True(game.gui.guiPlay.guiVictory.gameObject.activeInHierarchy);
		Assert.Equal("Score: 7", game.gui.guiPlay.guiVictory.scoreText.text);
		game.gui.guiPlay.guiVictory.playAgainButton.button.onClick.Invoke();
		Assert.Equal(GuiSubState.playPlay, game.gui.guiSubState);
		Assert.Equal(new Vector3(1, 0, 2), bird.transform.position);
		Assert.Empty(Engine.Exceptions);
	}

	[Theory]
	[InlineData("X_Controls_Joystick_Birdview")]
	[InlineData("X_Controls_Joystick_Jumper")]
	[InlineData("X_Controls_Joystick_Shooter")]
	[InlineData("X_Controls_Joystick_Firstperson")]
	[InlineData("X_Controls_Joystick_Thirdperson")]
	public void TheUpKeyMovesThePlayerThroughItsControlsInterface(string scheme)
	{
		Game game = PlayAs("X_Alien", scheme);
		// Selects the desktop keyboard path, as in WalkUntil, so the up key reaches the controls.
		game.controls.useMouse = true;
		X_Asset alien = game.assets.currentPlayerAsset;
		Vector3 start = alien.transform.position;
		Input.SetKey("up", true);
		Engine.Frames(10);
		Input.ResetAll();
		Assert.NotEqual(start.z, alien.transform.position.z);
		Assert.Empty(Engine.Exceptions);
	}

	static Game PlayAs(string name, string scheme)
	{
		// Replaces both the asset name and its slug in the template, e.g. "X_Alien" and "x_alien".
		return Play(Bird.Replace("X_Bird", name).Replace("x_bird", name.ToLower()) + Power(scheme) + "]}");
	}

	[Fact]
	public void KeysMakeTheJumperJumpTheShooterAttackTheChopperRiseAndTheCarAccelerate()
	{
		Game game = PlayAs("X_Alien", "X_Controls_Joystick_Jumper");
		game.controls.useMouse = true;
		X_Asset alien = game.assets.currentPlayerAsset;
		float y = alien.transform.position.y;
		Input.SetKeyDown("space", true);
		Engine.Frames(2);
		Input.ResetAll();
		Assert.True(alien.transform.position.y > y);
		game = PlayAs("X_Alien", "X_Controls_Joystick_Shooter");
		game.controls.useMouse = true;
		Input.SetKeyDown("left ctrl", true);
		Engine.Frames(2);
		Input.ResetAll();
		Assert.Equal(X_CharacterAsset.ActionState.Attack, game.assets.currentPlayerAsset.characterAsset.actionState);
		game = PlayAs("X_Chopper", "X_Controls_Chopper");
		game.controls.useMouse = true;
		Input.SetKeyDown("space", true);
		Engine.Frames(10);
		Input.ResetAll();
		// Ten frames of space should lift the chopper to between 0.15 and 0.2 on y.
		Assert.InRange(game.assets.currentPlayerAsset.transform.position.y, 0.15f, 0.2f);
		game = PlayAs("X_Jeep_Red", "X_Controls_Car");
		game.controls.useMouse = true;
		Input.SetKey("up", true);
		Engine.Frames(10);
		Input.ResetAll();
		// The up key should push the car controller's gas input fully to 1.
		Assert.Equal(1, game.assets.currentPlayerAsset.GetComponent<RCC_CarControllerV3>().gasInput);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ASwipeTurnsTheFirstPersonPlayer()
	{
		Game game = PlayAs("X_Alien", "X_Controls_Joystick_Firstperson");
		X_Asset alien = game.assets.currentPlayerAsset;
		Touch touch = new Touch();
		// The first frame places the touch at (100,100). The next moves it 50 pixels right, which
		// should turn the player to a y angle of 6 degrees, checked to one decimal.
		touch.position = new Vector2(100, 100);
		Input.SetTouches(touch);
		Engine.Frame();
		touch.phase = TouchPhase.Moved;
		touch.position = new Vector2(150, 100);
		Input.SetTouches(touch);
		Engine.Frames(2);
		Input.ResetAll();
		Assert.Equal(6, alien.transform.rotation.eulerAngles.y, 1);
		Assert.Empty(Engine.Exceptions);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void CancelOnTheEditorsVictoryOrFailureUndoesTheTestPlay(bool victory)
	{
		Game first = Harness.Start();
		// A pack load opens the editor instead of play, so the wait is for editorActive.
		TalnovoWebView.talnovoWebView.webview.ReceiveMessage("uniwebview://load_pack?slug=farm");
		Assert.True(Harness.Until(() => Game.game != first && Game.game.isInitialized && Game.game.gui.guiSubState == GuiSubState.editorActive, 900));
		Game game = Game.game;
		game.gui.GetGuiEditor().editorButtons.handlerButtons.editorPlayButton.button.onClick.Invoke();
		// Counted after the editor's play button is pressed. Cancel on the result panel must drop
		// one snapshot and return to the editor.
		int snapshots = game.saveGameController.GetSnapshots().Count;
		if (victory) game.gui.CallVictory(); else game.gui.CallFailure();
		Engine.Frames(60);
		GameStatus status = victory ? game.gui.GetGuiEditor().guiVictory : game.gui.GetGuiEditor().guiFailure;
		Assert.True(status.gameObject.activeInHierarchy);
		status.cancelButton.button.onClick.Invoke();
		Assert.Equal(snapshots - 1, game.saveGameController.GetSnapshots().Count);
		Assert.Equal(GuiSubState.editorActive, game.gui.guiSubState);
		Assert.Empty(Engine.Exceptions);
	}

	static string Asset(int id, string name, float z, string power)
	{
		// Returns a fragment with a leading comma so it can follow the closed Bird directly. x is
		// always 1 and y 0, and a null power gives an empty power list.
		return ",{\"id\":" + id + ",\"assetName\":\"" + name + "\",\"slug\":\"" + name.ToLower() + "\",\"position\":{\"x\":1,\"y\":0,\"z\":" + z + "},\"rotation\":{\"x\":0,\"y\":0,\"z\":0,\"w\":1},\"scale\":{\"x\":1,\"y\":1,\"z\":1},\"hitpoints\":100,\"assignedPowers\":[" + (power == null ? "" : Power(power)) + "]}";
	}

	// The desktop up key held until done (or 300 frames).
	static bool WalkUntil(Game game, Func<bool> done)
	{
		game.controls.useMouse = true;
		Input.SetKey("up", true);
		// Holds up for at most 300 frames. ResetAll releases the key even when done never turned
		// true.
		bool reached = Harness.Until(done, 300);
		Input.ResetAll();
		return reached;
	}

	[Fact]
	public void APlayerStaysOnTheGroundWalksIntoEachPotionAndWinsAgainAfterPlayAgain()
	{
		// Two health potions lie on the bird's path at z 4 and z 6, each with
		// X_WinWhenPickedUpAll, plus a blue style asset.
		Game game = Play(Bird + Power("X_Controls_Joystick_Birdview") + "]}" + Asset(2, "X_Healthpotion", 4, "X_WinWhenPickedUpAll") + Asset(3, "X_Healthpotion", 6, "X_WinWhenPickedUpAll") + Asset(4, "X_Style_Blue", 0, null));
		X_Asset bird = game.assets.currentPlayerAsset;
		Engine.Frames(60);
		// After 60 frames the bird must still rest on the ground, within 0.01 of y 0.
		Assert.Equal(0f, bird.transform.position.y, 0.01f);
		// Lowered to 50 so that picking up a potion shows as hitpoints above 50.
		bird.hitpoints = 50;
		float score = game.gui.guiPlay.guiIngame.score;
		// The second round checks that victory can be reached again after Play again.
		for (int round = 0; round < 2; round++)
		{
			Assert.True(WalkUntil(game, () => game.gui.guiSubState == GuiSubState.playVictory));
			Assert.True(bird.hitpoints > 50 && game.gui.guiPlay.guiIngame.score > score);
			Engine.Frames(60);
			game.gui.guiPlay.guiVictory.playAgainButton.button.onClick.Invoke();
			Engine.Frames(60);
		}
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void DefendingUntilTheTimerRunsOutWins()
	{
		// A passive player, a barricade to defend at z 4 and a jeep at z -4 driven by car
		// controls.
		Game game = Play(Bird + Power("X_Controls_Passive") + "]}" + Asset(2, "X_Barricade", 4, "X_WinWhenDefended") + Asset(3, "X_Jeep_Red", -4, "X_Controls_Car"));
		IngameTimer timer = game.gui.guiPlay.guiIngame.ingameTimer;
		Engine.Frames(30);
		// After 30 frames the timer must sit between 58.5 and 59.5; then up to 1800 frames are
		// allowed for it to run out into victory.
		Assert.InRange(timer.timer, 58.5f, 59.5f);
		Assert.True(Harness.Until(() => game.gui.guiSubState == GuiSubState.playVictory, 1800));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheShootersShotFliesAndHurtsTheAssetItHits()
	{
		Game game = Play(Bird.Replace("_Bird", "_Alien").Replace("_bird", "_alien") + Power("X_Controls_Joystick_Shooter") + "]}" + Asset(2, "X_Wolf", -2, "X_Die"));
		X_Asset wolf = game.assets.GetAssetById(2);
		// Made Evil so that the player's shot counts as a hit on it.
		wolf.characterAsset.fraction = X_CharacterAsset.Fraction.Evil;
		game.assets.currentPlayerAsset.characterAsset.TriggerAttackByAnimation();
		// The attack spawns its projectile under the scene's assetStuff, where it is looked up.
		Projectile shot = game.scene.assetStuff.GetComponentInChildren<Projectile>();
		Vector3 start = shot.transform.position;
		Engine.Frames(2);
		Assert.NotEqual(start, shot.transform.position);
		Assert.True(Harness.Until(() => !shot.gameObject.activeSelf, 30));
		// One hit takes the wolf from 100 to 90 hitpoints.
		Assert.Equal(90, wolf.hitpoints);
		Assert.False(shot.gameObject.activeSelf);
		Engine.Frames(30);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void DraggingTheOnScreenStickMovesTheBirdviewPlayerItsWayAndReleasingStopsIt()
	{
		Game game = PlayAs("X_Alien", "X_Controls_Joystick_Birdview");
		// Without the keyboard flag set, play uses the on-screen stick.
		Assert.False(game.controls.useMouse);
		X_Asset alien = game.assets.currentPlayerAsset;
		JoystickKnob knob = ((X_Controls_Joystick)alien.activeControls).controlsInterfaceJoystick.joystickKnob;
		Vector3 start = alien.transform.position;
		UnityEngine.EventSystems.PointerEventData drag = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
		// A drag 300 pixels right of the knob should move the player along +x and leave z
		// unchanged.
		drag.position = new Vector2(knob.transform.position.x + 300, knob.transform.position.y);
		knob.OnDrag(drag);
		Engine.Frames(10);
		Assert.True(alien.transform.position.x > start.x + 0.1f);
		Assert.Equal(start.z, alien.transform.position.z, 3);
		knob.OnEndDrag(drag);
		Engine.Frame();
		// Sampled one frame after the drag ends; 5 more frames must not move the player on x.
		Vector3 stopped = alien.transform.position;
		Engine.Frames(5);
		Assert.Equal(stopped.x, alien.transform.position.x, 3);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ATapFiresTheShootControlsShotWhichReloadsAfterItsCooldown()
	{
		Game game = Play(Bird.Replace("_Bird", "_Tower_Lightning").Replace("_bird", "_tower_lightning") + Power("X_Controls_Shoot") + "]}" + Asset(2, "X_Style_Blue", 0, null));
		X_Controls_Shoot shoot = game.assets.currentPlayerAsset.GetComponentInChildren<X_Controls_Shoot>();
		Shot shot = shoot.shotsPipeline[0].shot;
		// 31 frames pass before the tap. The tap detaches the shot, leaving its parent null, and
		// marks it not ready. After 31 more frames it is back under the controls and ready again.
		Engine.Frames(31);
		Touch tap = new Touch();
		tap.phase = TouchPhase.Began;
		Input.SetTouches(tap);
		Engine.Frame();
		Input.ResetAll();
		Assert.Null(shot.transform.parent);
		Assert.False(shoot.shotsPipeline[0].CheckReady());
		Engine.Frames(31);
		Assert.Equal(shoot.transform, shot.transform.parent);
		Assert.True(shoot.shotsPipeline[0].CheckReady());
		Assert.Empty(Engine.Exceptions);
	}
}
