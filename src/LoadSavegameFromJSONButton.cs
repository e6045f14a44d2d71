/*
 * Restores a save from jsonString. It finds the object named _Game, builds the save, clears loaded
 * bundle items, stage assets and the inventory, switches to editor state, then restores.
 */
using UnityEngine;

public class LoadSavegameFromJSONButton : TalnovoButton {
	public LoadSavegameFromJSON loadPanel;
	public string jsonString;

    public override void OnClick() {
        base.OnClick();
        game = GameObject.Find("_Game").GetComponent<Game>();
        Debug.Log(jsonString);
        SaveGame saveGame = Core.ConstructSavegameFromJson(jsonString, null, game);
        // Clearing happens before RestoreFromSaveGame so the restored scene starts empty.
        game.assets.talnovoAssetBundles.UnloadLoadedItems().ClearLoadedItems();
        game.assets.RemoveAllAssets(false);
        game.gui.GetGuiEditor().editorButtons.inventory.ClearAssetInventory();
        game.gui.ChangeState(GuiState.editor, false);
        game.SetCurrentSceneId(saveGame.id);
        game.saveGameController.RestoreFromSaveGame(saveGame);
    }
}
