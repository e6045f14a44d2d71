/*
 * Wraps a UI Image with tint fades: the shown color is normalColor times a blend from white toward
 * a target color. Fade-in and fade-out share one counter, so a fade-out started midway through a
 * fade-in reverses from that point.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NewUIImage : NewUICanvasGroup
{
	public Image image;
	[HideInInspector]
	public Color normalColor = Color.white;
	private Color targetColor = Color.white;
	private float duration;
	private float counter;

	protected override void Awake ()
	{
		base.Awake();
		// An Image set in the inspector keeps its color as normalColor; one found on this object
		// leaves normalColor white.
		if( image == null )
			image = GetComponent<Image>();
		else
			normalColor = image.color;
	}

	public override void Start ()
	{
		base.Start();
	}

	public void ColorFadeIn(Color color = new Color(), float time = 0f)
    {
		if (gameObject.activeInHierarchy)
		{
			// Both routines stop so only one moves the counter; the active checks avoid starting
			// coroutines on an inactive object.
			StopCoroutine("ColorFadeInRoutine");
			StopCoroutine("ColorFadeOutRoutine");
		}
		targetColor = color;
		duration = time;
		if (gameObject.activeInHierarchy)
			StartCoroutine("ColorFadeInRoutine");
    }

	public void ColorFadeOut(float time = 0f)
    {
		if (gameObject.activeInHierarchy)
		{
			StopCoroutine("ColorFadeInRoutine");
			StopCoroutine("ColorFadeOutRoutine");
		}
		duration = time;
		if (gameObject.activeInHierarchy)
			StartCoroutine("ColorFadeOutRoutine");
    }

	private IEnumerator ColorFadeInRoutine()
    {
		Color newColor = Color.white;
		while (counter < 1f)
		{
			newColor = Color.Lerp(Color.white, targetColor, counter);
			// Example: white normalColor, red target and counter 0.5 give (1, 0.5, 0.5, 1). With
			// time 0 the step is infinite, so the loop ends after one frame.
			counter += Time.smoothDeltaTime / duration;
			image.color = normalColor * newColor;
			yield return null;
		}
		counter = 1f;
		newColor = Color.Lerp(Color.white, targetColor, 1f);
		image.color = normalColor * newColor;
	}

	private IEnumerator ColorFadeOutRoutine()
    {
		Color newColor = Color.white;
		while (counter > 0f)
		{
			newColor = Color.Lerp(Color.white, targetColor, counter);
			counter -= Time.smoothDeltaTime / duration;
			image.color = normalColor * newColor;
			yield return null;
		}
		counter = 0f;
		newColor = Color.Lerp(Color.white, targetColor, 0f);
		image.color = normalColor * newColor;
	}

	public void SetImage(Sprite sprite)
    {
		image.sprite = sprite;
    }
}
