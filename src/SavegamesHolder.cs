/*
 * Panel holding a LayoutElement and the game passed to Initialization.
 */
using UnityEngine;
using UnityEngine.UI;

public class SavegamesHolder : Panel
{
    private Game game;

    public LayoutElement layoutElement;

    public void Initialization(Game game)
    {
        this.game = game;
    }
}
