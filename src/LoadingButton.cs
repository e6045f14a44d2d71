/*
 * Button that swaps its label and optional icon for a rotating spinner while loading, and blocks
 * clicks until StopLoading. The spinner coroutine runs on game and loops while isLoading is true.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LoadingButton : TalnovoButton {
	public NewUIText buttonLabel;
	public Image buttonIcon;
	public LoadingSpinner loadingSpinner;
	private bool isLoading;
	private Coroutine loadingRoutine;

	/// <summary>
	/// Starts the loading.
	/// </summary>
	/// <returns>The loading.</returns>
	public LoadingButton StartLoading() {
		button.interactable = false;
		buttonLabel.Hide();
		if (buttonIcon != null) {
			buttonIcon.gameObject.SetActive(false);
		}
		loadingSpinner.Show();
		isLoading = true;
		// Stopping the previous routine keeps a single coroutine rotating the spinner when
		// StartLoading is called twice.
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
	public LoadingButton StopLoading() {
		if (loadingRoutine != null) {
			game.StopCoroutine(loadingRoutine);
		}
		isLoading = false;
		loadingSpinner.Hide();
		buttonLabel.Show();
		if (buttonIcon != null) {
			buttonIcon.gameObject.SetActive(true);
		}
		button.interactable = true;
		return this;
	}
	
	IEnumerator LoadingSpinnerRoutine() {
		loadingSpinner.rect.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
		while (isLoading) {
			// Turns 100 degrees per second clockwise, one full turn in about 3.6 seconds; the
			// rotation resets to zero on each start.
			loadingSpinner.rect.Rotate(0.0f, 0.0f, -100 * Time.deltaTime);
			yield return null;
		}
	}
}
