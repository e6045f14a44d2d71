/*
 * Spinner row for refreshing scenes. StartLoading fades it in, gives it a minimum height of 73 and
 * spins the loading image. StopLoading stops the spin, hides the row and collapses its height to
 * 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class ScenesRefresh : Panel
{
    private Game game;

    public Image loading;
    private bool isLoading;

    public LayoutElement layoutElement;

    private Coroutine loadingRoutine;

    public void Initialization(Game game)
    {
        this.game = game;
    }

    public ScenesRefresh StartLoading()
    {
        Debug.Log("Start loading");
        isLoading = true;
        FadeIn(1f);

        // Stops any earlier spinner so only one routine rotates the image.
        if (loadingRoutine != null)
        {
            game.StopCoroutine(loadingRoutine);
        }

        loadingRoutine = game.StartCoroutine(LoadingRoutine());

        layoutElement.minHeight = 73;

        return this;
    }

    public ScenesRefresh StopLoading()
    {
        Debug.Log("Stop loading");
        if (loadingRoutine != null)
        {
            game.StopCoroutine(loadingRoutine);
        }

        Hide();

        layoutElement.minHeight = 0;

        isLoading = false;

        return this;
    }

    IEnumerator LoadingRoutine()
    {
        loading.transform.rotation = Quaternion.Euler(0,0,0);

        while (isLoading)
        {
            // Turns clockwise at 100 degrees per second until isLoading is cleared.
            loading.rectTransform.Rotate(0, 0, -100 * Time.deltaTime);

            yield return null;
        }
    }
}
