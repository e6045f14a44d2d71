/*
 * Scene setup for a featured games screen that initializes its responsive grid with the Game after
 * the base setup.
 */
using UnityEngine;
using UnityEngine.UI;

public class FeaturedGames : SceneSetup 
{
    #region Variables

    public Message message;
    public ResponsiveGrid responsiveGrid;
    public Panel featuredGamesHolder;

    #endregion

    #region Initializaiton

    public override void Initialization(Game game)
	{
        base.Initialization(game);

		responsiveGrid.Initialization(game);
	}

    #endregion
}
