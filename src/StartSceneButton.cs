using UnityEngine;

/// <summary>
/// A scene button that carries a save game and sizes its screenshot with an aspect ratio controller.
/// </summary>
public class StartSceneButton : SceneButton
{
	public AspectRatioController aspectRatioController;
	protected SaveGame saveGame;

	public StartSceneButton AssignSaveGame(SaveGame saveGame)
	{
		this.saveGame = saveGame;
		return this;
	}

	public SaveGame GetSaveGame()
	{
		return saveGame;
	}
}
