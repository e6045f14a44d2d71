using UnityEngine;

/// <summary>
/// Marker that follows a player asset on screen in the active editor while the asset is selected or
/// is the current player. Its choose-controls button shows when the selected asset has more than one
/// controls. It destroys itself once its asset is gone.
/// </summary>
public class PlayerNote : MonoBehaviour
{
	public GameObject visual;
	public GameObject chooseControls;
	private Game game;
	private X_Asset asset;
	private GuiSubState subState;

	public void Initialization(Game game, X_Asset asset)
	{
		this.game = game;
		this.asset = asset;
		subState = game.gui.guiSubState;
		NotifyDisplayChange();
	}

	void Update()
	{
		if (asset == null)
		{
			Destroy(gameObject);
			return;
		}

		if (game.controls.cameras.activeCamera)
		{
			transform.position = game.controls.cameras.activeCamera.WorldToScreenPoint(asset.transform.position);
		}
	}

	public void NotifyDisplayChange()
	{
		visual.SetActive(subState == GuiSubState.editorActive && (asset.isSelected || asset == game.assets.currentPlayerAsset));
		RefreshChooseControls();
	}

	public void RefreshChooseControls()
	{
		chooseControls.SetActive(visual.activeSelf && asset.isSelected && asset.assetControls.Count > 1);
	}

	public void OnSubStateChange(GuiSubState subState)
	{
		this.subState = subState;
		NotifyDisplayChange();
	}
}
