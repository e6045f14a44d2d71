/*
 * Turns a drag out of the inventory into placing a new scene asset. On the first Dragging call it
 * snapshots and stores the save game and creates the asset hidden. Later calls raycast until the
 * pointer hits ground, then position the asset on the grid and hand it to the select-and-drag
 * controls. Two flags track creation and placement, and Drop removes an asset that was created but
 * never placed.
 */
using UnityEngine;

public class AssetInventoryItem : InventoryItem
{
	private X_Item asset;
	
	private bool draggingAssetCreated = false;
	private bool draggingAssetPlaced = false;
	
	public override void Initialize(X_Item item, Game game, InventoryItems parentInventoryItemsHolder)
	{
		base.Initialize(item, game, parentInventoryItemsHolder);
		asset = item;
	}
	
	public override InventoryItem Drop()
	{
		if (draggingAsset)
		{
			DropAsset(draggingAsset);
		}

		return this;
	}
	
	/// <summary>
	/// Removes an asset that was never placed and resets the flags so the next drag creates a fresh asset.
	/// </summary>
	private void DropAsset(X_Item draggingAsset)
	{
		if (draggingAssetCreated && !draggingAssetPlaced)
		{
			game.assets.RemoveAsset((X_Asset)draggingAsset);
			this.draggingAsset = null;
		}
		draggingAssetCreated = false;
		draggingAssetPlaced = false;
	}
	
	protected override bool GetPointerPositionCondition(Vector2 pointerPosition)
	{
		base.GetPointerPositionCondition(pointerPosition);
		// The base result is discarded; the condition holds only when the pointer is above the
		// inventory panel's height, scaled by the canvas scale factor.
		return pointerPosition.y > game.gui.GetGuiEditor().editorButtons.inventory.rect.sizeDelta.y * game.canvas.scaleFactor;
	}

	public override void Dragging()
	{
		if (!draggingAssetCreated)
		{
			// The snapshot is taken before the asset exists, so the stored state is the scene
			// without the new asset.
			game.saveGameController.CreateSnapshot(false);
			
			if (PersistentSceneData.persistentSceneData != null)
			{
				PersistentSceneData.persistentSceneData.StartCoroutine(
					game.saveGameController.StoreSaveGame(game.saveGameController.GetLastSnapshot(), false)
				);
			}
			
			draggingAsset = game.assets.AddAsset((X_Asset)item, Vector3.zero, item.slug, -1, true);
			draggingAsset.gameObject.SetActive(false);
			draggingAssetCreated = true;
		}

		if (!draggingAssetPlaced && draggingAssetCreated)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// Only hits on the ground mask within 20000 units count; until one lands, the asset
			// stays inactive and this check repeats on each call.
			if (Physics.Raycast(ray, out hit, 20000f, (int)game.controls.selectAndDrag.groundOnly))
			{
				draggingAssetPlaced = true;
				game.controls.selectAndDrag.touchpointOnAssetGroundHeight = 0f;
				game.controls.selectAndDrag.touchpointToPivotOffset = Vector3.zero;
				
				game.controls.selectAndDrag.draggedAsset = draggingAsset;
				draggingAsset.gameObject.transform.position = game.controls.grid.GridPosition(hit.point);
				
				draggingAsset.SetActiveAfterOutOfInventory();
				game.controls.selectAndDrag.StartDragging(true);
			}
		}
	}
}
