/*
 * A browse-list button for one remote scene: the list loader fills it through chained setters,
 * then LoadRemoteScreenshot downloads a preview image on the game's coroutine runner, attaches the
 * save game and shows the button. Clicking fades the screen and hands the stored scene data to the
 * scene handler singleton so the game loads that scene. A pending download is stopped when a new
 * one starts or the button is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameSceneButton : LoadSceneButton
{

	public Text title;
	public string creator;
	public int creatorId;
	public string description;
	public int highscore;

	private int postId;

	/// <summary>
	/// Handle of the running download, kept so StopCoroutine can cancel it; the coroutine runs on
	/// game, so destroying this button alone would not end it without OnDestroy.
	/// </summary>
	private IEnumerator loadRemoteScreenshotRoutine;

	private int likes = 0;
	private int plays = 0;
	public NewUIText likesLabel;
	public NewUIText playsLabel;
	private string registerPlaySceneUrl = "https://scenes.example/api/register-play-scene";

	[HideInInspector]
	public delegate void _Callback();

	public override void Initialization(Game game)
	{
		base.Initialization(game);
	}

	/// <summary>
	/// Only one download runs per button at a time. The callback is invoked right after the
	/// coroutine starts, not when the image arrives.
	/// </summary>
	public GameSceneButton LoadRemoteScreenshot(string screenshotUrl, SaveGame saveGame, _Callback callback = null) {
		StopRemoteScreenshotRoutine();
		loadRemoteScreenshotRoutine = LoadRemoteScreenshotRoutine(new object[] {screenshotUrl, saveGame});
		game.StartCoroutine(loadRemoteScreenshotRoutine);
		if (callback != null) {
			callback();
		}
		return this;
	}

	public void OnDestroy() {
		StopRemoteScreenshotRoutine();
	}

	public void StopRemoteScreenshotRoutine() {
		if (loadRemoteScreenshotRoutine != null && game != null) {
			game.StopCoroutine(loadRemoteScreenshotRoutine);
		}
	}

	private IEnumerator LoadRemoteScreenshotRoutine(object[] parameters) {
		WWW www = new WWW((string)parameters[0]);
		yield return www;
		if (www.error == null) {
			Texture2D texture2D = new Texture2D(128, 128, TextureFormat.ARGB32, false);
			texture2D.filterMode = FilterMode.Point;
			// LoadImageIntoTexture resizes the texture to the downloaded image, so the 128x128
			// size is only the starting size and the sprite rect below reads the new width and
			// height.
			www.LoadImageIntoTexture(texture2D);
			
			// Pivot (0.5, 0) anchors the sprite at its bottom centre, at one pixel per unit.
			Sprite newSprite = Sprite.Create(texture2D, new Rect(0.0f, 0.0f, texture2D.width, texture2D.height), new Vector2(0.5f, 0.0f), 1.0f);
			if (image != null) {
				image.sprite = newSprite;
			}
		}
		else {
			image.color = Color.gray;			
		}
		www.Dispose();
		www = null;
		
		// Runs after success and error alike, so the button is sized, given its save game and
		// shown even when no screenshot loaded.
		aspectRatioController.UpdateSize(0f);

		AssignSaveGame((SaveGame)parameters[1]);
		
		Show();
	}

	public GameSceneButton SetTitle(string title) {
		this.title.text = title;
		return this;
	}

	public GameSceneButton SetDescription(string description) {
		this.description = description;
		return this;
	}

	public GameSceneButton SetCreator(string creator) {
		this.creator = creator;
		return this;
	}

	public GameSceneButton SetHighscore(int highscore) {
		this.highscore = highscore;
		return this;
	}

	public GameSceneButton SetCreatorId(int creatorId) {
		this.creatorId = creatorId;
		return this;
	}

	public override void OnClick ()
	{
		if (isAbleToClick == false)
		{
			return;
		}

		if (isLongClick)
		{
			return;
		}
		
		// All values are copied into the scene handler inside the fade callback, and
		// CallSceneHandler is called only after every setter has run.
		game.gui.fader.FadeIn(delegate {
			SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadGame);
			SceneHandler.sceneHandler.SetSavegameString(JsonUtility.ToJson(saveGame));
			SceneHandler.sceneHandler.SetPostId(postId);
			
			SceneHandler.sceneHandler.SetTitle(title.text);
			SceneHandler.sceneHandler.SetDescription(description);
			SceneHandler.sceneHandler.SetCreator(creator);
			SceneHandler.sceneHandler.SetHighscore(highscore);
			SceneHandler.sceneHandler.SetCreatorId(creatorId);
			SceneHandler.sceneHandler.SetPlays(plays);
			SceneHandler.sceneHandler.SetRegisterPlaySceneUrl(registerPlaySceneUrl);
			
			SceneHandler.sceneHandler.CallSceneHandler();
		});
	}

	public GameSceneButton SetLikes(int likes) {
		this.likes = likes;
		likesLabel.SetText(likes.ToString());
		return this;
	}

	public GameSceneButton SetPlays(int plays) {
		this.plays = plays;
		playsLabel.SetText(plays.ToString());
		return this;
	}

	public GameSceneButton SetPostId(int id) {
		postId = id;
		return this;
	}

	public int GetPostId() {
		return postId;
	}

	public override void OnDrag (UnityEngine.EventSystems.PointerEventData pointerEventData)
	{
		base.OnDrag(pointerEventData);
	}
	
	public override void OnEndDrag (UnityEngine.EventSystems.PointerEventData pointerEventData)
	{
		base.OnEndDrag(pointerEventData);
	}

	public virtual GameSceneButton SetupGameSceneButton() {
		return this;
	}
}
