/*
 * Stores the Game and hands it to the start scene and logout button; continueButton gets no
 * Initialization call.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScenesMenu : Panel
{
	Game game;
	public Text welcomeMessage;
	public ContinueButton continueButton;
	public StartScene startScene;
	public LogoutButton logoutButton;

	public void Initialization(Game game)
	{
		this.game = game;
		startScene.Initialization(game);
		logoutButton.Initialization(game);

	}
}
