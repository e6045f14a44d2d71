/*
 * Loads a game by ID in WebGL. Initialization stores the Game and calls the hosting page's
 * checkForAction. LoadGame then runs a coroutine that posts the ID to the player API and passes
 * the returned JSON to SceneHandler as a LoadGame task. Initialization must come first, because
 * LoadGame uses the stored game.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*
 * Controller for WebGL.
 * Handles WebGL related interactions like loading a game from the server by its ID.
 */
public class WebGLController : MonoBehaviour {

	private Game game; // Reference to main game class.
	private int gameID; // ID of current game (needed for updates)
	
	public void Initialization(Game game) {
		this.game = game;
		Application.ExternalCall("checkForAction");
		Debug.Log("WebGLController.Initialization: " + game);
	}

	public void LoadGame(int gameID) {
		Debug.Log("WebGLController.LoadGame(" + gameID + ")");
		// The coroutine belongs to game, not to this component.
		game.StartCoroutine(FetchGameRoutine(gameID));
		this.gameID = gameID;
	}	

	IEnumerator FetchGameRoutine(int gameID) {
		TalnovoWebRequest httpRequest = new TalnovoWebRequest(
			Game.game, 
			new PostWebRequestFormField[] {
				new PostWebRequestFormField("game_id", gameID.ToString())
			}, 
			"https://api.game-builder.example/player-api/get-game/"
			);
		ReturnDataCoroutine returnDataRoutine = new ReturnDataCoroutine(Game.game, httpRequest.PostRequestRoutine());
		yield return returnDataRoutine.coroutine;

		try {
			// A null result skips loading and logs nothing; a result that is not a string throws
			// at the cast and ends in the catch.
			if(returnDataRoutine.result != null) {
				string gameJSON = (string)returnDataRoutine.result;
				Debug.Log("WebGLController.LoadGame(" + gameID + "): gameJSON=" + gameJSON);

				if(gameJSON != null) {
					game.gui.fader.FadeIn(delegate{
						SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadGame);
						SceneHandler.sceneHandler.SetSavegameString(gameJSON);
						SceneHandler.sceneHandler.CallSceneHandler();
					});
				}
				else {
					Debug.LogError("WebGLController.LoadGame(" + gameID + "): Empty JSON-Scenefile returned.");
				}
			}
		}
		catch {
			Debug.LogError("WebGLController.LoadGame(" + gameID + "): Exception: could not load game.");
		}
		this.gameID = gameID;
	}
}
