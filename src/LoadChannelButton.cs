/*
 * On click, starts a fade whose callback stores channelId in PersistentSceneData and asks
 * SceneHandler to load that channel; channelId is read when the callback runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadChannelButton : MonoBehaviour
{
	private Game game;
	public Button button;
	public int channelId;

	public void Initialization(Game game)
	{
		this.game = game;

		button.onClick.AddListener(delegate
		{
			game.gui.fader.FadeIn(delegate
			{
				SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadChannel);

				PersistentSceneData.persistentSceneData.SetChannelId(channelId);

				SceneHandler.sceneHandler.CallSceneHandler();
			});
		});
	}
}
