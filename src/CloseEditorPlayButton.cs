/*
 * Leaves play mode by switching the gui state back to the editor and the substate to active
 * editing.
 */
using UnityEngine;

public class CloseEditorPlayButton : TalnovoButton
{
	public override void OnClick()
	{
		base.OnClick();
		game.gui.ChangeState(GuiState.editor, false);
		game.gui.ChangeSubState(GuiSubState.editorActive, false);
	}
}
