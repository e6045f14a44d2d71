/*
 * Bar whose back button asks the scene handler to load the channel, plus a title label.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackToChannelBar : Panel
{
    private Game game;
    public Button backButton;
    public Text title;

    public void Initialization(Game game)
    {
        this.game = game;
        backButton.onClick.AddListener(
            delegate
            {
                SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadChannel);
                SceneHandler.sceneHandler.CallSceneHandler();
            }
        );
    }

    public void SetTitle(string name)
    {
        // Appends instead of replacing, so each call adds another space and name to the existing
        // title.
        title.text = title.text + " " + name;
    }
}
