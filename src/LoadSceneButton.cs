using UnityEngine;
using UnityEngine.UI;

public class LoadSceneButton : StartSceneButton {
	/// <summary>
	/// Adds nothing beyond the base initialization.
	/// </summary>
	public override void Initialization (Game game) {
		base.Initialization (game);
	}
	
	public override void OnClick() {
		if (!isAbleToClick) {
			return;
		}

		base.OnClick();

		// catch long click
		if (isLongClick)
			return;

		// remove all old assets from stage
		game.assets.RemoveAllAssets(false);
		game.saveGameController.ClearSnapshots();
		// remove all old assets from inventory
		game.gui.GetGuiEditor().editorButtons.inventory.ClearAssetInventory();
		game.gui.ChangeState(GuiState.editor, false);
		// Re-enabled because the editor switch can leave the button non-interactive.
		button.interactable = true;

		game.SetCurrentSceneId(saveGame.id);
		game.saveGameController.RestoreFromSaveGame(saveGame);
	}
}
