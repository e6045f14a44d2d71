/*
 * Switches the GUI sub-state to editorPlay when the play button is used.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreatorPlayButton : MonoBehaviour {

	public void Play() {
		Game.game.gui.ChangeSubState (GuiSubState.editorPlay, false);
	}
}
