/*
 * Panel that shows itself with a rotating spinner while loading and hides both on StopLoading.
 * Initialization must set game first, since the spinner coroutine is started and stopped on it.
 */
using UnityEngine;
using System.Collections;

public class LoadingGrid : Panel {
	private Game game;
	public LoadingSpinner loadingSpinner;
	private bool isLoading;
	private Coroutine loadingRoutine;

	/// <summary>
	/// Initialization the specified game.
	/// </summary>
	/// <param name="game">Game.</param>
	public void Initialization(Game game){
		this.game = game;
	}

	/// <summary>
	/// Starts the loading.
	/// </summary>
	/// <returns>The loading.</returns>
	public LoadingGrid StartLoading() {
		Show();
		loadingSpinner.Show();
		isLoading = true;
		// Restarting replaces any running spinner routine, so only one rotates.
		if (loadingRoutine != null) {
			game.StopCoroutine(loadingRoutine);
		}
		loadingRoutine = game.StartCoroutine(LoadingSpinnerRoutine());
		return this;
	}

	/// <summary>
	/// Stops the loading.
	/// </summary>
	/// <returns>The loading.</returns>
	public LoadingGrid StopLoading() {
		Hide();
		if (loadingRoutine != null) {
			game.StopCoroutine(loadingRoutine);
		}
		// Clearing isLoading also ends the loop in LoadingSpinnerRoutine.
		isLoading = false;
		loadingSpinner.Hide();
		return this;
	}
	
	IEnumerator LoadingSpinnerRoutine() {
		loadingSpinner.rect.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
		while (isLoading) {
			loadingSpinner.rect.Rotate(0.0f, 0.0f, -100 * Time.deltaTime);
			yield return null;
		}
	}
}
