/*
 * Fades this panel's CanvasGroup in or out at five alpha units per second. The fade runs as a
 * coroutine on the Game object that Initialization supplies, so that call must come first. Each
 * call stops the fade in progress, and the callback of a stopped fade never runs. A fade-out ends
 * by deactivating the panel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class CreatorFader : MonoBehaviour {
	private Game game;
	public CanvasGroup canvasGroup;

	private IEnumerator fadeRoutine;

	public void Initialization(Game game) {
		this.game = game;
	}

	public void FadeIn(UnityAction callback = null) {
		if (fadeRoutine != null) {
			game.StopCoroutine(fadeRoutine);
		}
		fadeRoutine = FadeRoutine("in", callback);
		game.StartCoroutine(fadeRoutine);
	}

	public void FadeOut(UnityAction callback = null) {
		if (fadeRoutine != null) {
			game.StopCoroutine(fadeRoutine);
		}
		fadeRoutine = FadeRoutine("out", callback);
		game.StartCoroutine(fadeRoutine);
	}

	IEnumerator FadeRoutine(string type, UnityAction callback) {
		float targetAlpha = gameObject.activeSelf ? canvasGroup.alpha : 0.0f;
		// A hidden panel begins from alpha 0; a visible one continues from its current alpha.
		canvasGroup.alpha = targetAlpha;
		gameObject.SetActive(true);

		if (type.Equals("in")) {
			gameObject.SetActive(true);
			while (canvasGroup.alpha < 1.0f) {
				// From alpha 0 at 60 frames per second, each step adds about 0.083, so a full
				// fade-in takes about 0.2 seconds.
				targetAlpha += Time.deltaTime * 5.0f;
				canvasGroup.alpha = targetAlpha;
				yield return null;
			}
			canvasGroup.alpha = 1.0f;			
		} else if (type.Equals("out")) {
			while (canvasGroup.alpha > 0.0f) {
				targetAlpha -= Time.deltaTime * 5.0f;
				canvasGroup.alpha = targetAlpha;
				yield return null;
			}
			canvasGroup.alpha = 0.0f;
			gameObject.SetActive(false);
		}

		if (callback != null) {
			callback();
		}
		fadeRoutine = null;
	}
}
