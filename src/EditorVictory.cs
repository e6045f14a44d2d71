/*
 * Victory screen for the editor. Its cancel button calls the editor undo button's Undo and returns
 * to the active editor sub-state. A quick share button is initialized and added to the inherited
 * buttons list.
 */
using UnityEngine;
using UnityEngine.UI;

public class EditorVictory : Victory
{
	#region Variables

	public ShareSceneButton quickShareButton;

	#endregion

	#region Initializaiton

	public override void Initialization(Game game)
	{
		base.Initialization(game);

		cancelButton.button.onClick.AddListener(delegate
		{
			game.gui.GetGuiEditor().editorButtons.handlerButtons.undoButton.Undo();

			game.gui.ChangeSubState(GuiSubState.editorActive);
		});

		quickShareButton.Initialization(game);

		buttons.Add(quickShareButton);
	}

	#endregion
}
