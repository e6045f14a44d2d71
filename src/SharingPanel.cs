/*
 * Panel whose title text at Initialization is kept in defaultTitle.
 */
using UnityEngine;
using UnityEngine.UI;

public class SharingPanel : Panel
{
    private Game game;

    public Text title;

    [HideInInspector]
    public string defaultTitle;

    public void Initialization(Game game)
    {
        this.game = game;

        defaultTitle = title.text;
    }
}
