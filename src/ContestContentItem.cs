/*
 * Channel content item for a contest whose click behaviour depends on an action string handed to
 * its join button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContestContentItem : ChannelContentItem {

  public Text description;
  public JoinContestButton joinContestButton;
  public Text highscore;
  public GameObject highscoreContainer;

  public override void Initialization(Game game) {
    base.Initialization(game);
  }

  /// <summary>
  /// The action picks the click listener: start the contest game, or open the build section and
  /// hide the highscore. An unknown action adds no listener but still initializes the join button.
  /// Listeners add up if this is called again.
  /// </summary>
  public void SetupAction(string action) {
    joinContestButton.Initialization(game, action);
    switch (action) {
      case "start_contest":
        button.onClick.AddListener(delegate {
          joinContestButton.LoadContestGame();
        });
        break;
      case "open_build_section":
        button.onClick.AddListener(delegate {
          joinContestButton.OpenBuildSection();
        });
        highscoreContainer.SetActive(false);
        break;
      default:
        break;
    }
  }

  public void SetupJoinContestButton(RemoteScene remoteScene) {
    joinContestButton.SetRemoteScene(remoteScene);
  }
}
