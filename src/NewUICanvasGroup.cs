using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A NewUIRect with a CanvasGroup that fades. The float of FadeIn and FadeOut is the fade's duration
/// in seconds (0 fades at once); FadeIn goes to alpha 1, FadeOut to minAlpha. callback runs after
/// every fade.
/// </summary>
public class NewUICanvasGroup : NewUIRect
{
	[HideInInspector]
	public CanvasGroup canvasGroup;
	public float minAlpha;
	[HideInInspector]
	public UnityAction callback;

	private float targetAlpha;
	private float duration;

	protected override void Awake()
	{
		base.Awake();
		canvasGroup = GetComponent<CanvasGroup>();
		if (canvasGroup == null)
			canvasGroup = gameObject.AddComponent<CanvasGroup>();
	}

	/// <summary>
	/// Activates the object and lets it block raycasts again before fading it in.
	/// </summary>
	public NewUICanvasGroup FadeIn(float time = 0f)
	{
		gameObject.SetActive(true);
		canvasGroup.blocksRaycasts = true;
		return Fade(1f, time);
	}

	/// <summary>
	/// The object stays active, so a faded-out item still gets its drag events; it only stops
	/// blocking raycasts.
	/// </summary>
	public NewUICanvasGroup FadeOut(float time = 0f)
	{
		canvasGroup.blocksRaycasts = false;
		return Fade(minAlpha, time);
	}

	/// <summary>
	/// Stops a running fade. Any alpha above zero blocks raycasts again.
	/// </summary>
	public NewUICanvasGroup SetAlpha(float alpha)
	{
		StopCoroutine("FadeRoutine");
		canvasGroup.alpha = alpha;
		canvasGroup.blocksRaycasts = alpha > 0f;
		return this;
	}

	private NewUICanvasGroup Fade(float alpha, float time)
	{
		StopCoroutine("FadeRoutine");
		targetAlpha = alpha;
		duration = time;
		// Coroutines cannot start on an inactive object, so there the alpha is set at once.
		if (time <= 0f || !gameObject.activeInHierarchy)
		{
			canvasGroup.alpha = alpha;
			if (callback != null)
				callback();
			return this;
		}
		StartCoroutine("FadeRoutine");
		return this;
	}

	private IEnumerator FadeRoutine()
	{
		float startAlpha = canvasGroup.alpha;
		float counter = 0f;
		while (counter < 1f)
		{
			canvasGroup.alpha = Mathf.Lerp(startAlpha, targetAlpha, counter);
			counter += Time.deltaTime / duration;
			yield return null;
		}
		canvasGroup.alpha = targetAlpha;
		if (callback != null)
			callback();
	}
}
