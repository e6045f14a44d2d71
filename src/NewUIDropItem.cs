/*
 * Drop target that counts the items it holds, tints itself while a drag hovers, and on drop
 * re-parents Global.draggedItem into its holder when there is room. Its canvas, dragHelper and
 * draggedItem fields are written and read by NewUIDragItem during a drag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NewUIDropItem : NewUICanvasGroup, IPointerEnterHandler, IPointerExitHandler, IDropHandler
{
	private Color defaultColor;
	public Color hoverColor;
	private GridLayoutGroup layoutGroup;
	[HideInInspector]
	public int dragItemCount;
	public int capacity = 10;
	private NewUIImage image;
	public NewUIRect dragItemsHolder;
	[HideInInspector]
	public Canvas canvas;
	public NewUIDragItem dragHelper;
	public NewUIDragItem draggedItem;

	public ScrollRect scrollRect;

	protected override void Awake()
	{
		// Finds a scene object named exactly Canvas; drag clones are parented under it.
		canvas = GameObject.Find("Canvas").GetComponent<Canvas>();

		base.Awake();
		image = GetComponent<NewUIImage>();
		layoutGroup = GetComponent<GridLayoutGroup>();
		if (image != null)
			defaultColor = image.image.color;

		// Items placed under this object in the editor are claimed, so the count starts at their
		// number.
		NewUIDragItem[] items = GetComponentsInChildren<NewUIDragItem>();
		foreach (NewUIDragItem item in items)
			item.parentDropItem = this;
		dragItemCount = items.Length;
	}

	public override void Start()
	{
		base.Start();
	}

	public void OnPointerEnter(PointerEventData data)
	{
		SetHoverColor();
	}

	public void OnPointerExit(PointerEventData data)
	{
		ResetColor();
	}

	public void OnDrop(PointerEventData data)
	{
		NewUIDragItem draggedItem = Global.draggedItem;
		ResetColor();
		if (Global.draggedItem != null)
		{
			// Example: with capacity 10 and 10 items held, the drop is ignored and the item keeps
			// its parent; otherwise the old owner's count falls by one and this one's rises.
			if(dragItemCount < capacity)
            {
				if (draggedItem.parentDropItem == null || draggedItem.parentDropItem != this)
                {
					draggedItem.transform.SetParent(dragItemsHolder.transform);

					if (draggedItem.parentDropItem != null)
						draggedItem.parentDropItem.dragItemCount--;

					draggedItem.parentDropItem = this;
					Global.dragHelper.Hide();
					dragItemCount++;
				}
			}
			draggedItem = null;
		}
	}

	public void SetHoverColor()
    {
		if (Global.draggedItem != null && image != null)
			image.image.color = hoverColor;
	}

	public void ResetColor()
    {
		if (image != null)
			image.image.color = defaultColor;
	}
}
