using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Shown while an asset is dragged. An asset released with the pointer over it is deleted, the same
/// way as an asset thrown off screen.
/// </summary>
public class RemoveButton : NewUICanvasGroup, IPointerEnterHandler, IPointerExitHandler
{
	private Game game;
	private bool isPointerOver;

	public void Initialization(Game game)
	{
		this.game = game;
		FadeOut();
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		isPointerOver = true;
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		isPointerOver = false;
	}

	public void StartDragging()
	{
		FadeIn();
	}

	/// <summary>
	/// Runs before SelectAndDrag clears draggedAsset, so the released asset is still known here.
	/// </summary>
	public void StopDragging()
	{
		X_Asset asset = game.controls.selectAndDrag.draggedAsset;
		if (isPointerOver && asset != null && asset.removable)
		{
			game.assets.AssetManuallyDeleted(asset);
		}
		isPointerOver = false;
		FadeOut();
	}
}
