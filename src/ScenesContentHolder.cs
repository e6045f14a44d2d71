/*
 * Pull-to-refresh for the scenes list. While dragging, pulling the content below a scaled
 * threshold arms a refresh and fades in the indicator, and pushing back above it disarms it.
 * Releasing while armed calls Refresh. Refresh starts a routine on Game that checks the internet
 * connection and, if there is none, stops the spinner and shows an alert.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class ScenesContentHolder : Panel, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private Game game;

    public ScenesContent scenesContent;
    public ScenesRefresh scenesRefresh;

    private bool isRefreshing;
    /// <summary>
    /// Threshold in canvas units, scaled by the canvas scale factor in OnDrag.
    /// </summary>
    private int refreshLimit = 50;

    private Coroutine refreshingRoutine;

    public ScrollRect scrollRect;

    private bool refreshingRoutineRunning;

    private bool ableToTriggerRefresh = true;

    public void Initialization(Game game)
    {
        this.game = game;

        scenesRefresh.Initialization(game);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnDrag(PointerEventData eventData)
    {
        // With scaleFactor 2 the limit is -100, so an anchored y of -120 arms a refresh.
        // ableToTriggerRefresh limits this to once per pull.
        if (scenesContent.rect.anchoredPosition.y < -refreshLimit * game.canvas.scaleFactor && ableToTriggerRefresh)
        {
            ableToTriggerRefresh = false;
            isRefreshing = true;

            scenesRefresh.FadeIn(1f);
        }
        else if (scenesContent.rect.anchoredPosition.y > -refreshLimit * game.canvas.scaleFactor && !ableToTriggerRefresh)
        {
            ableToTriggerRefresh = true;
            isRefreshing = false;

            scenesRefresh.FadeOut(0f);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (isRefreshing)
        {
            isRefreshing = false;

            Refresh();
        }
    }

    public void Refresh(bool forceRefresh = false) {

        // A running check is not restarted unless forceRefresh is true.
        if (!refreshingRoutineRunning || forceRefresh)
        {
            if (refreshingRoutine != null)
            {
                game.StopCoroutine(refreshingRoutine);
            }

            refreshingRoutine = game.StartCoroutine(RefreshingRoutine());

            scenesRefresh.StartLoading();
        }
    }

    IEnumerator RefreshingRoutine() {

        refreshingRoutineRunning = true;

        // Runs the gui's coroutine by name, waits for it, then reads the flag it leaves.
        yield return game.gui.StartCoroutine("CheckInternetConnection", Game.checkConnectionUrl);

        if (!game.gui.hasInternetConnection) {
            scenesRefresh.StopLoading();
            ableToTriggerRefresh = true;
            refreshingRoutineRunning = false;
            game.gui.alertOverlay.SetupForNotification ()
                .SetTitle ("Oops!")
                .SetMessage ("Couldn't connect to Talnovo.\nConnect your device to the internet and try again.")
                .FadeIn (1f);
            yield break;
        }
    }
}
