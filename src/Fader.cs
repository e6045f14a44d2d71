/*
 * Fades a canvas group from transparent to opaque, then runs an optional callback. The object is
 * made inactive in Initialization and activated when a fade begins. The coroutine runs on the Game
 * component, and fadeInRoutine remembers it so a new FadeIn stops the previous fade and starts
 * again from alpha 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Fader : MonoBehaviour
{
    #region Delegates

    public delegate void Callback();
    
    #endregion
    
    #region Variables

    private Game game;

    public CanvasGroup canvasGroup;

    private IEnumerator fadeInRoutine;

	#endregion

	#region Initialization

	public void Initialization(Game game)
	{
		this.game = game;

        gameObject.SetActive(false);
    }

    #endregion

    #region General

    public void FadeIn(Callback callback = null)
    {
        if (fadeInRoutine != null)
        {
            game.StopCoroutine(fadeInRoutine);
        }

        fadeInRoutine = FadeInRoutine(callback);
        game.StartCoroutine(fadeInRoutine);
    }

    private IEnumerator FadeInRoutine(Callback callback)
    {
        float alpha = 0;

        canvasGroup.alpha = alpha;

        gameObject.SetActive(true);

        while (canvasGroup.alpha < 1)
        {
            // Alpha rises by five per second, so a fade lasts about 0.2 s, roughly 12 frames at 60
            // fps.
            alpha += Time.deltaTime * 5f;
            canvasGroup.alpha = alpha;

            yield return null;
        }

        canvasGroup.alpha = 1;

        if (callback != null)
        {
            callback();
            callback = null;
        }

        fadeInRoutine = null;
    }

    #endregion
}
