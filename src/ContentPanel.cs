/*
 * Panel linked to a nav menu button. ShowPanel replaces the nav menu's current panel with this
 * one.
 */
using UnityEngine;
using System.Collections.Generic;

public class ContentPanel : Panel {

  protected Game game;

  NavMenuButton navMenuButton;

  List<ChannelContentItem> contentItems = new List<ChannelContentItem>();


  public void Initialization(Game game) {
    this.game = game;
  }

  public virtual void LoadPanel() {
  }

  public virtual void UnloadPanel() {
  }

  /// <summary>
  /// SetNavMenuButton must be called first, and the current panel needs its own button. The old
  /// panel is unloaded and hidden instantly before this one is registered, fades in and loads. If
  /// this panel is already current, it is unloaded and then loaded again.
  /// </summary>
  public virtual void ShowPanel() {
    ContentPanel currentContentPanel = navMenuButton.navMenu.GetCurrentContentpanel();
    currentContentPanel.UnloadPanel();
    currentContentPanel.FadeOut(0f);
    currentContentPanel.GetNavMenuButton().ToggleIndex(false);
    navMenuButton.navMenu.SetCurrentContentpanel(this);
    FadeIn(1f);
    LoadPanel();
    navMenuButton.ToggleIndex(true);
  }

  public void SetNavMenuButton(NavMenuButton navMenuButton) {
    this.navMenuButton = navMenuButton;
  }

  public NavMenuButton GetNavMenuButton() {
    return navMenuButton;
  }
}
