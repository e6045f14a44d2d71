/*
 * Builds one row of the challenges list and wires its buttons. Accept fades the screen in, then
 * fills the scene handler with the challenge's scene data, marks a challenge run in the persistent
 * data and asks the handler to load the game. Decline removes the row and reports the decline.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengeListItemButton : MonoBehaviour
{
	private Game game;
	
	public Challenge challenge;
	
	public Text label;
	public Text challengeInfo;
	
	public TalnovoButton acceptButton;
	public TalnovoButton declineButton;
	
	public void Initialization(Game game, Challenge challenge)
	{
		this.game = game;
		this.challenge = challenge;
		// The scene title goes through the ellipsis helper before it is shown.
		label.text = Core.EllipsifyOverflowString(challenge.associatedScene.title, 10, 0);
		challengeInfo.text = challenge.authorName + " challenged you!";
		
		acceptButton.Initialization(game);
		acceptButton.button.onClick.AddListener(() =>
		{
			// All handler setup happens inside the callback given to FadeIn, and CallSceneHandler
			// is the last step, after every field has been set.
			game.gui.fader.FadeIn(() =>
			{
				PersistentSceneData.persistentSceneData.SetCurrentChallengeId(challenge.challengeId);
				PersistentSceneData.persistentSceneData.SetIsRunningChallenge(true);
				
				SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadGame);
				
				SceneHandler.sceneHandler.SetSavegameString(challenge.associatedScene.sceneString);
				SceneHandler.sceneHandler.SetPostId(challenge.associatedScene.scenePostId);
				SceneHandler.sceneHandler.SetTitle(challenge.associatedScene.title);
				SceneHandler.sceneHandler.SetDescription(challenge.associatedScene.description);
				SceneHandler.sceneHandler.SetCreator(challenge.associatedScene.creator);
				SceneHandler.sceneHandler.SetHighscore(challenge.associatedScene.highscore);
				SceneHandler.sceneHandler.SetCreatorId(challenge.associatedScene.creatorId);
				SceneHandler.sceneHandler.SetPlays(challenge.associatedScene.plays);
				
				SceneHandler.sceneHandler.SetRegisterPlaySceneUrl("https://app.example/api/register-play-scene");
				
				SceneHandler.sceneHandler.CallSceneHandler();
			});
		});
		
		declineButton.Initialization(game);
		declineButton.button.onClick.AddListener(() =>
		{
			// The row is removed from the list before the decline is sent.
			game.gui.guiScenes.profile.myChallenges.RemoveChallengeButton(this);
			game.gui.guiScenes.profile.myChallenges.DeclineChallenge(challenge);
		});
	}
}
