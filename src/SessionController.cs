/*
 * Reports play sessions and build sessions to a web API through coroutines that run on the Game
 * instance. Initialization must be called first, because every routine uses the stored game both
 * to start coroutines and to build requests. A play session is posted once with its duration.
 * Build-session tracking waits for a scene id, posts a zero-time update, then posts again every
 * ten seconds while the GUI stays in editor state. Each post is a TalnovoWebRequest of form
 * fields, driven through a ReturnDataCoroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SessionController : MonoBehaviour
{
    private Game game;

    /// <summary>
    /// Holds the enumerator of the running interval loop, so a later restart or stop can cancel
    /// that same loop through game.StopCoroutine.
    /// </summary>
    private IEnumerator updateBuildSessionIntervalRoutine;
    

    public void Initialization(Game game)
    {
        this.game = game;
    }

    public void RegisterPlaySession(float duration)
    {
        Debug.Log("Register play session.");
        // The game id is read from the TalnovoWebView singleton at the moment of the call, not
        // cached.
        int gameId = TalnovoWebView.talnovoWebView.GetCurrentGameId();
        Debug.Log("Register play session: " + gameId);
        StartRegisterPlaySessionRoutine(gameId, duration);
    }

    private void StartRegisterPlaySessionRoutine(int gameId, float duration)
    {
        Debug.Log("Start register play session routine.");
        // The coroutine is started on game rather than on this component, so it runs under that
        // MonoBehaviour.
        game.StartCoroutine(RegisterPlaySessionRoutine(gameId, duration));
    }

    private IEnumerator RegisterPlaySessionRoutine(int gameId, float duration)
    {
        TalnovoWebRequest request = new TalnovoWebRequest(game,
            new PostWebRequestFormField[]
            {
                new PostWebRequestFormField("action", "register_play_session"),
                new PostWebRequestFormField("token", "YOUR_API_TOKEN"),
                new PostWebRequestFormField("game_id", gameId.ToString()),
                new PostWebRequestFormField("duration", duration.ToString())
            },
            "https://api.studio.example/api/");

        ReturnDataCoroutine returnDataRoutine = new ReturnDataCoroutine(game, request.PostRequestRoutine());
        yield return returnDataRoutine;

        Debug.Log("Register play session routine done.");
    }

    public void StartUpdateBuildSessionIntervalRoutine()
    {
        Debug.Log("[Session Controller: ] 1");
        // Any earlier loop is stopped before a new one is created, so repeated starts leave only
        // one interval loop per controller.
        if (updateBuildSessionIntervalRoutine != null)
        {
            game.StopCoroutine(updateBuildSessionIntervalRoutine);
        }

        updateBuildSessionIntervalRoutine = UpdateBuildSessionIntervalRoutine();
        game.StartCoroutine(updateBuildSessionIntervalRoutine);
    }

    public void StopUpdateBuildSessionIntervalRoutine()
    {
        if (updateBuildSessionIntervalRoutine != null)
        {
            game.StopCoroutine(updateBuildSessionIntervalRoutine);
        }
    }
    
    private IEnumerator UpdateBuildSessionIntervalRoutine()
    {
        Debug.Log("[Session Controller: ] 2");
        float counter = 0;
        int buildTime = 10;
        Debug.Log("[Session Controller]: " + game.gui.guiState);

        // Waits one frame at a time until the scene id is non-empty, so the first update has a
        // savegame id to send.
        while (string.IsNullOrEmpty(game.GetCurrentSceneId()))
        {
            yield return null;
        }

        // The zero-time post marks the start of the build session before any time is counted.
        UpdateBuildSession(0);
        
        // The loop ends on its own once guiState leaves editor. The counter resets to 0 after each
        // post, so every post reports exactly 10. For example, a counter of 10.02 posts 10 and
        // drops the extra 0.02.
        while (game.gui.guiState == GuiState.editor)
        {
            counter += Time.deltaTime;

            if (counter >= buildTime)
            {
                Debug.Log("[Session Controller: ] 3.1");
                counter = 0;
                UpdateBuildSession(buildTime);
            }
            yield return null;
        }
    }

    private void UpdateBuildSession(int buildTime)
    {
        Debug.Log("[Session Controller] 4");
        // The scene id is read again here at post time and sent as savegame_id.
        game.StartCoroutine(UpdateBuildSessionRoutine(game.GetCurrentSceneId(), buildTime));
        Debug.Log("[Session Controller] Current scene ID: " + game.GetCurrentSceneId());
    }

    private IEnumerator UpdateBuildSessionRoutine(string savegameId, int buildTime)
    {
        Debug.Log("[Session Controller: ] 5");
        Debug.Log("[Session Controller: ] " + savegameId);
        Debug.Log("[Session Controller: ] " + buildTime);
        TalnovoWebRequest request = new TalnovoWebRequest(game,
            new PostWebRequestFormField[]
            {
                new PostWebRequestFormField("action", "update_build_session"),
                new PostWebRequestFormField("token", "YOUR_API_TOKEN"),
                new PostWebRequestFormField("savegame_id", savegameId),
                new PostWebRequestFormField("build_time", buildTime.ToString())
            },
            "https://api.studio.example/api/");

        ReturnDataCoroutine returnDataRoutine = new ReturnDataCoroutine(game, request.PostRequestRoutine());
        // Waits for the wrapped request coroutine to finish before logging completion.
        yield return returnDataRoutine.coroutine;

        Debug.Log("Update build session routine done.");
    }
}
