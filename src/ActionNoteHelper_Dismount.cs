/*
 * Dismount helper whose button shows only while its asset is the current player, something is
 * mounted on it, and the game is in play. Pressing it changes the current player asset and then
 * dismounts the mounted asset.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActionNoteHelper_Dismount : ActionNoteHelper
{
	private X_Asset mountedAsset;

	

	public override void Update()
	{
		base.Update();

		Displaying();
	}

	private void Displaying()
	{
		if(asset == game.assets.currentPlayerAsset && asset.mountedAssetOnMe
		&& (game.gui.guiSubState == GuiSubState.playPlay || game.gui.guiSubState == GuiSubState.editorPlay)) {
			SetVisible();
		}
		else
		{
			SetHide();
		}

		// When visible, base.Update runs a second time this frame, but the pulse sets an absolute
		// scale, so the repeat leaves the result unchanged.
		if(button.enabled) {
			base.Update();
		}

	}

	private void SetVisible() 
	{
		button.enabled = true;
	}

	private void SetHide() 
	{
		button.enabled = false;
	}

	

	public void OnPressed()
	{

		if(asset.mountedAssetOnMe) {
			// The current player asset is changed before Dismount is called.
			game.assets.ChangeCurrentPlayerAsset(asset, asset.mountedAssetOnMe);
			asset.mountedAssetOnMe.Dismount(asset, true);
		}
	}
}
