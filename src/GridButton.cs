/*
 * A UI button that forwards presses to the game's grid toggle and shows on or off with matching
 * sprite and label.
 */
using UnityEngine;
using UnityEngine.UI;

public class GridButton : MonoBehaviour {

    Game game;

    public Sprite imageOn;
    public Sprite imageOff;

    /// <summary>
    /// Must be called before Pressed, which uses the stored game.
    /// </summary>
    public void Initialization(Game game) {
        this.game = game;
    }

    public void Pressed() {
        game.controls.grid.SwitchGridToggle();
    }

    /// <summary>
    /// Called with the grid state to update the display.
    /// </summary>
    public void SetImageAndText(bool onOff ) {
        if( onOff ) {
            GetComponent<Image>().sprite = imageOn;
            GetComponentInChildren<Text>().text = "Grid Is On";
        } else {
            GetComponent<Image>().sprite = imageOff;
            GetComponentInChildren<Text>().text = "Grid Is Off";
        }
    }
}
