/*
 * List item with a label. Its Initialization stores the game without calling the base
 * Initialization.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneButton : ScrollListItem
{
    public Text label;

    public override void Initialization(Game game)
    {
        this.game = game;
    }
}
