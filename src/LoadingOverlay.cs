using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingOverlay : Panel {

	public Image loading;
	private bool isLoading;
	public NewUIText message;
	public HintsGrid hintsGrid;

	public void Initialization(Game game) {
		hintsGrid.Initialization(game);
	}

	protected override void Awake() {
		base.Awake();
		// Starts loading on Awake so the overlay covers the screen from the first frame.
		StartLoading();
	}

	/// <summary>
	/// Starts the loading.
	/// </summary>
	/// <returns>The loading.</returns>
	public LoadingOverlay StartLoading() {
		isLoading = true;
		FadeIn(1.0f);
		// Started by name so StopLoading can stop it by the same name.
		StartCoroutine("LoadingRoutine");
		return this;
	}

	/// <summary>
	/// Stops the loading.
	/// </summary>
	/// <returns>The loading.</returns>
	public LoadingOverlay StopLoading() {
		StopCoroutine("LoadingRoutine");
		// Hides at once rather than fading, unlike the one-second fade-in.
		FadeOut(0.0f);
		isLoading = false;
		return this;
	}

	/// <summary>
	/// Sets the message.
	/// </summary>
	/// <returns>The message.</returns>
	/// <param name="message">Message.</param>
	public LoadingOverlay SetMessage(string message) {
		// Clears first so a null message still leaves the label empty.
		ResetMessage();
		this.message.text.text = message;
		return this;
	}

	public LoadingOverlay ResetMessage() {
		message.text.text = string.Empty;
		return this;
	}


	/// <summary>
	/// Shows the message.
	/// </summary>
	/// <returns>The message.</returns>
	public LoadingOverlay ShowMessage() {
		message.FadeIn(1.0f);
		return this;
	}

	/// <summary>
	/// Hides the message.
	/// </summary>
	/// <returns>The message.</returns>
	public LoadingOverlay HideMessage() {
		message.FadeOut(0.0f);
		return this;
	}
	
	IEnumerator LoadingRoutine() {
		loading.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
		while (isLoading) {
			// Spins at 100 degrees per second while isLoading stays true.
			loading.rectTransform.Rotate(0.0f, 0.0f, -100 * Time.deltaTime);
			yield return null;
		}
	}
}
