/*
 * Back button that fades the screen in through the GUI fader and only then asks the scene handler
 * to load the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChannelBackButton : MonoBehaviour
{
    private Game game;
    public Button button;

    public void Initialization(Game game)
    {
        this.game = game;

        button.onClick.AddListener(delegate { //Back to top of index
            game.gui.fader.FadeIn(delegate{
                SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadMainMenu);
                SceneHandler.sceneHandler.CallSceneHandler();
            });
        });
    }
}
