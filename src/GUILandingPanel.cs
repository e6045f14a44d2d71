/*
 * Landing menu panel that sets up its optional play and build buttons and its channel list. It
 * fetches channels and newest games on load and clears both on unload.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUILandingPanel : MainMenuPanel {

  public StartPlay startPlayButton;
  public StartBuild startBuildButton;
  public ChannelList channelList;
  public NewestGames newestGames;

  public override void Initialization(Game game) {
    // Sets game directly instead of calling base Initialization. The two buttons are optional,
    // while channelList must be assigned.
    this.game = game;

    if (startPlayButton != null) {
      startPlayButton.Initialization(game);
    }
    if (startBuildButton != null) {
      startBuildButton.Initialization(game);
    }
    channelList.Initialization(game);
  }

  public override void LoadPanel() {
    base.LoadPanel();
    
    channelList.FetchChannels();
    newestGames.LoadGames();
  }

  public override void UnloadPanel() {
    base.UnloadPanel();

    channelList.UnloadContentItems();
    newestGames.UnloadContentItems();
  }
}
