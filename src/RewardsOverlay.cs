/*
 * Overlay shown after a pack game is built. SetText fills the message from the current pack's
 * title, and both buttons close the overlay through game.gui.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardsOverlay : Panel
{
    private Game game;

    public Text rewardText;
    public Button confirmButton;

    public Image rewardIcon;

    public void Initialization(Game game)
    {
        this.game = game;
    }

    public void PressPlayNow()
    {
        CloseRewards();

        // Play Now switches to the editor play sub-state only when the player has at least one
        // asset.
        if (game.assets.playerAssets.Count > 0)
        {
            game.gui.ChangeSubState(GuiSubState.editorPlay, false);
        }
        else
        {
            CloseRewards();
        }
    }

    public void SetText()
    {
        rewardText.text = "You've built your own '" + game.GetCurrentPack().title + "' game. \n You can play your game anytime!";
    }

    public void PressThanksLater()
    {
        CloseRewards();
    }

    private void CloseRewards()
    {
        game.gui.CloseRewards();
    }
}
