/*
 * When clicked, this button switches the GUI to the editor state; its listener is added after the
 * base setup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinueButton : TalnovoButton 
{

	#region Initializaiton

	public override void Initialization (Game game)
	{
		base.Initialization (game);

		button.onClick.AddListener(delegate {
			game.gui.ChangeState(GuiState.editor);
		});
	}

	#endregion
}
