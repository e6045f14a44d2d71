/*
 * On click, switches the GUI to the main menu state and then to the panel set on
 * mainMenuPanelSwitch.
 */
using UnityEngine;

public class StartBuild : TalnovoButton
{
    public MainMenuPanelSwitch mainMenuPanelSwitch;

    public override void OnClick()
    {
        base.OnClick();

        game.gui.ChangeState(GuiState.mainMenu);
        mainMenuPanelSwitch.SwitchToPanel();
    }
}
