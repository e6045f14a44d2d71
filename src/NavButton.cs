/*
 * Button that runs a loading coroutine on the game object and can stop it later. The routine
 * itself waits one frame and ends. StopLoading does nothing if StartLoading was never called.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class NavButton : TalnovoButton {
	private Coroutine loadingRoutine;

	public NavButton StartLoading() {
		loadingRoutine = game.StartCoroutine(LoadingRoutine());
		return this;
	}

	public NavButton StopLoading() {
		if (loadingRoutine != null) {
			game.StopCoroutine(loadingRoutine);
		}
		return this;
	}

	public IEnumerator LoadingRoutine() {
		yield return null;
	}
}
