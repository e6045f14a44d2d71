/*
 * On click, runs the base button handling and then switches the GUI to the editor play sub-state.
 */
using UnityEngine;
using UnityEngine.UI;

public class EditorPlayButton : TalnovoButton
{
	#region Initializaiton

	#endregion

	#region Collection

    public override void OnClick()
    {
        base.OnClick();

        game.gui.ChangeSubState(GuiSubState.editorPlay);
    }

	#endregion
}
