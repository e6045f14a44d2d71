/*
 * Shows this panel once, after the user has added enough assets, and offers a mail link and a
 * community page. NotifyAssetAdded counts additions up to ASSETS_UNTIL_SHOW, and
 * NotifyAllAssetsRemoved restarts the count. Once the panel has shown, both methods do nothing
 * until Initialization runs again.
 */
using UnityEngine;

public class CommunityOverlay : Panel
{
	#region Variables

    private Game game;
    private int assetCounter;
    private bool alreadyShown;

    private const int ASSETS_UNTIL_SHOW = 30;

    #endregion

    #region General

    public void Initialization(Game game)
    {
		this.game = game;

        alreadyShown = false;
        assetCounter = 0;
    }

    #endregion

    #region Communication

    /// <summary>
    /// For example, the 30th call raises the count to 30, sets the flag and fades in. Every later
    /// call returns at once.
    /// </summary>
    public void NotifyAssetAdded()
    {
        if (alreadyShown) return;

        assetCounter += 1;

        if (assetCounter >= ASSETS_UNTIL_SHOW)
        {
            alreadyShown = true;
            FadeIn(1);
        }
    }

    public void NotifyAllAssetsRemoved()
    {
        if (alreadyShown) return;

        assetCounter = 0;
    }

    #endregion

    #region Callbacks

    public void PressedIntroSkip()
    {
        FadeOut();
    }

    public void PressedClose()
    {
        FadeOut();
    }
        
    /// <summary>
    /// Opens the mail link and then closes the panel, while PressedGoToCommunity opens its page and
    /// leaves the panel open.
    /// </summary>
    public void PressedTextUs()
    {
        Application.OpenURL("mailto:hello@gamestudio.example");
        FadeOut();
    }

    public void PressedGoToCommunity()
    {
        Application.OpenURL("https://www.facebook.com/groups/000000000000000/");
    }

    #endregion

}
