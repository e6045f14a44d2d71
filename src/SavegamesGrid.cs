/*
 * Panel holding a GridLayoutGroup and the game passed to Initialization.
 */
using UnityEngine;
using UnityEngine.UI;

public class SavegamesGrid : Panel
{
    private Game game;

    public GridLayoutGroup gridLayoutGroup;


    public void Initialization(Game game)
    {
        this.game = game;

    }
}
