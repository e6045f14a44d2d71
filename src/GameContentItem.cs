/*
 * Content item that opens its remote scene in play mode when clicked.
 */
using UnityEngine;

public class GameContentItem : ChannelContentItem {

  RemoteScene remoteScene;

  public void SetRemoteScene(RemoteScene remoteScene) {
    this.remoteScene = remoteScene;
  }

  public override void Setup(string screenshotUrl, ContentItemsSection section, string title, long timestamp = 0, int likes = 0, int plays = 0) {
    base.Setup(screenshotUrl, section, title, timestamp, likes, plays);

    // A click fades the screen in, then hands the scene's data, its play count from Setup and the
    // play-registration URL to the scene handler before calling it. SetRemoteScene must have been
    // called before the click.
    onClickCallback = delegate {

      game.gui.fader.FadeIn(delegate {
        SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadGame);
        SceneHandler.sceneHandler.SetSavegameString(remoteScene.sceneString);
        SceneHandler.sceneHandler.SetPostId(remoteScene.scenePostId);
        SceneHandler.sceneHandler.SetTitle(remoteScene.title);
        SceneHandler.sceneHandler.SetDescription(remoteScene.description);
        SceneHandler.sceneHandler.SetCreator(remoteScene.creator);
        SceneHandler.sceneHandler.SetHighscore(remoteScene.highscore);
        SceneHandler.sceneHandler.SetCreatorId(remoteScene.creatorId);
        SceneHandler.sceneHandler.SetPlays(plays);
        SceneHandler.sceneHandler.SetRegisterPlaySceneUrl(Core.CreateTalnovoUrl(game, "register-play-scene", Core.TalnovoUrlTarget.API));
        SceneHandler.sceneHandler.CallSceneHandler();
      });
    };
  }
}
