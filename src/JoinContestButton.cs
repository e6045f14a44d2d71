/*
 * A button whose click either starts a contest game from a remote scene or opens a build section,
 * chosen by the action string given at initialization.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class JoinContestButton : MonoBehaviour {
	private Game game;
	public Button button;
	private RemoteScene remoteScene;

	public void Initialization (Game game, string action) {
		this.game = game;

		button.onClick.AddListener (() => {
			// A null or unrecognized action leaves the click with no effect.
			if (action != null) {
				if (action == "start_contest") {
					LoadContestGame();
				}
				else if (action == "open_build_section") {
					OpenBuildSection();
				}
			}
		});
	}

	public void SetRemoteScene (RemoteScene remoteScene) {
		this.remoteScene = remoteScene;
	}

	public void OpenBuildSection () {
		// Opens the content panel of the third nav menu button, at index 2.
		game.gui.brandChannel.navMenu.navMenuButtons[2].contentPanel.ShowPanel ();
	}

	/// <summary>
	/// SetRemoteScene must be called before a click, because the fader callback copies every scene
	/// field from remoteScene into SceneHandler.
	/// </summary>
	public void LoadContestGame () {
		PersistentSceneData.persistentSceneData.SetIsRunningContest(true);

		game.gui.fader.FadeIn(delegate {
			SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadGame);

			SceneHandler.sceneHandler.SetSavegameString(remoteScene.sceneString);

			SceneHandler.sceneHandler.SetPostId(remoteScene.scenePostId);

			SceneHandler.sceneHandler.SetTitle(remoteScene.title);

			SceneHandler.sceneHandler.SetDescription(remoteScene.description);

			SceneHandler.sceneHandler.SetCreator(remoteScene.creator);

			SceneHandler.sceneHandler.SetHighscore(remoteScene.highscore);

			SceneHandler.sceneHandler.SetCreatorId(remoteScene.creatorId);

			SceneHandler.sceneHandler.SetPlays(remoteScene.plays);

			SceneHandler.sceneHandler.SetRegisterPlaySceneUrl(Core.CreateTalnovoUrl(game, "register-play-scene", Core.TalnovoUrlTarget.API));

			// Runs last, after all values are set.
			SceneHandler.sceneHandler.CallSceneHandler();
		});
	}
}
