/*
 * Content item that, when clicked, stores its channel metadata and asks the scene handler to load
 * that channel.
 */
using UnityEngine;
using UnityEngine.UI;

public class FrontpageLoadChannel : ChannelContentItem {

  public ChannelMetaData channelMetaData;
  public Text description;
  
  public override void Initialization(Game game) {
    base.Initialization(game);

    button.onClick.AddListener(delegate {
      // The task and metadata are set before CallSceneHandler so the handler reads them.
      SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadChannel);
      PersistentSceneData.persistentSceneData.SetChannelMetaData(channelMetaData);
      SceneHandler.sceneHandler.CallSceneHandler();
    });
  }

  public void SetDescription(string description) {
    this.description.text = description;
  }
}
