/*
 * On click, deactivates the in-game menu object; the listener is added after the base button
 * setup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitToMainMenuButton : TalnovoButton 
{
	public GUIEditor guiEditor;
	public GUIScenes mainMenu;
	public InGameMenu inGameMenu;

	#region Initializaiton

	public override void Initialization (Game game)
	{
		base.Initialization (game);

		button.onClick.AddListener(delegate {
			inGameMenu.gameObject.SetActive(false);
		});
	}

	#endregion
}
