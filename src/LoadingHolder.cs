/*
 * Panel form of the loading spinner that also reports IsLoading. StartLoading shows the panel and
 * a spinner turned by a coroutine on game; StopLoading hides both. Initialization must set game
 * before either call.
 */
using UnityEngine;
using System.Collections;

public class LoadingHolder : Panel {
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
	/// True between StartLoading and StopLoading.
	/// </summary>
	public bool IsLoading() {
		return isLoading;
	}

	/// <summary>
	/// Starts the loading.
	/// </summary>
	/// <returns>The loading.</returns>
	public LoadingHolder StartLoading() {
		Show();
		loadingSpinner.Show();
		isLoading = true;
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
	public LoadingHolder StopLoading() {
		if (loadingRoutine != null) {
			game.StopCoroutine(loadingRoutine);
		}
		isLoading = false;
		loadingSpinner.Hide();
		Hide();
		return this;
	}
	
	IEnumerator LoadingSpinnerRoutine() {
		// Each start resets the spinner to zero rotation before turning it 100 degrees per second
		// clockwise.
		loadingSpinner.rect.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
		while (isLoading) {
			loadingSpinner.rect.Rotate(0.0f, 0.0f, -100 * Time.deltaTime);
			yield return null;
		}
	}
}
