using UnityEngine;
using System.Collections;

public class GameSceneLoader : SceneLoader {

  IEnumerator restoreSceneRoutine;

  /// <summary>
  /// Only postId and saveGame are used here; the other arguments are ignored.
  /// </summary>
  public void LoadGame(int postId, string title, string description, string creator, int creatorId, int plays, string registerPlaySceneUrl, SaveGame saveGame, int highscore = 0) {
    game.gui.guiPlay.guiVictory.SetScenePostId(postId);
    // The play session is registered under the web view's current game id when play ends.
    if (TalnovoWebView.talnovoWebView) TalnovoWebView.talnovoWebView.SetCurrentGameId(postId);

    game.gui.ChangeSubState(GuiSubState.playPause);

    restoreSceneRoutine = game.sceneController.RestoreSceneRoutine(saveGame);
    game.StartCoroutine(restoreSceneRoutine);
  }
}
