using UnityEngine;

/// <summary>
/// Opens its pack in the editor, the way PackChannelContentItem does.
/// </summary>
public class StartPackSceneButton : StartSceneButton
{
	[HideInInspector] public Pack pack;

	public override void OnClick()
	{
		// Ignores the tap while clicks are blocked.
		if (!isAbleToClick)
		{
			return;
		}

		base.OnClick();

		if (isLongClick)
		{
			return;
		}

		// The pack goes to the scene handler under the fade, serialized as JSON.
		game.gui.fader.FadeIn(delegate
		{
			PersistentSceneData.persistentSceneData.SetBasePack(pack.slug);
			SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadPack);
			SceneHandler.sceneHandler.SetPackString(JsonUtility.ToJson(pack));
			SceneHandler.sceneHandler.CallSceneHandler();
		});
	}
}
