/*
 * Lets a UI item either scroll its drop area's ScrollRect or be dragged out as a floating clone.
 * OnDrag decides on each frame: a fast, mostly vertical upward swipe, a pointer above the
 * inventory panel's height, or an item drag already under way makes SetupItemDrag put a clone on
 * the canvas; other events go to the ScrollRect. OnEndDrag either just ends the scroll, or drops
 * the item and animates the clone back. parentDropItem must be set before any drag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class NewUIDragItem : NewUIImage, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	[HideInInspector]
	public Game game;
	private Vector3 startPosition;
	private Vector3 mousePosition;
	[HideInInspector]
	public LayoutElement layoutElement;
	[HideInInspector]
	public NewUIDragDrop dragDrop;
	private float resetSpeed = 3f;
	private Transform startParent;
	[HideInInspector]
	public NewUIDropItem parentDropItem;

	public bool dragEnabled = true;
	private Text label;
	private bool stopScrollRect;
	private bool itemDragSetup;
	private bool isScrolling;
	private bool alreadyLogged;
	private Vector3 dragStartPosition = Vector3.zero;
	private GameObject dragHelper;
	private InventoryItem inventoryItem;

	protected override void Awake()
	{
		base.Awake();

		label = GetComponentInChildren<Text>();
		startParent = transform.parent;
		layoutElement = GetComponent<LayoutElement>();
		inventoryItem = GetComponent<InventoryItem>();
	}

	public void Initialize(Game game)
	{
		this.game = game;
	}

	public override void Start()
	{
		base.Start();
	}

	public virtual void OnBeginDrag(PointerEventData eventData)
	{
		parentDropItem.scrollRect.OnBeginDrag(eventData);
	}

	public virtual void OnDrag(PointerEventData eventData)
	{
		// Precedence groups this as (fast upward swipe && mostly vertical && !isScrolling) ||
		// stopScrollRect || pointer above the inventory height. Example: on a 1000 px tall screen,
		// a frame delta of 120 px up gives 0.12 > 0.1 and starts the item drag, unless scrolling
		// began first.
		if( (eventData.delta.y / Screen.height) > 0.1f && (eventData.delta.x / Screen.width < 0.1f && !isScrolling) || stopScrollRect || eventData.position.y > game.gui.GetGuiEditor().editorButtons.inventory.rect.sizeDelta.y)
		{
			if (!alreadyLogged)
				alreadyLogged = true;

            if( !itemDragSetup )
            {
				SetupItemDrag();
				// Latching this keeps later frames on the item path and stops forwarding to the
				// ScrollRect until OnEndDrag clears it.
				stopScrollRect = true;
            }
        }
		else if( !stopScrollRect )
        {
			// Once set, the swipe test can no longer start an item drag in this gesture; only the
			// height test still can.
			isScrolling = true;
        }

		if(itemDragSetup)
		{
			inventoryItem.Dragging();

			if (dragEnabled && parentDropItem != null && parentDropItem.dragHelper != null)
				parentDropItem.dragHelper.transform.position = Input.mousePosition;
        }

		if( !stopScrollRect )
			parentDropItem.scrollRect.OnDrag(eventData);
	}

	public virtual void OnEndDrag(PointerEventData eventData)
	{
		inventoryItem.EndDrag(eventData);
		// The ScrollRect always gets its end event, even after the gesture turned into an item
		// drag.
		parentDropItem.scrollRect.OnEndDrag(eventData);
		stopScrollRect = false;
		itemDragSetup = false;
		alreadyLogged = false;

		// A pure scroll ends here without calling Drop or touching any clone.
		if ( isScrolling)
		{
			isScrolling = false;
			return;
		}
		inventoryItem.Drop();

		if ( dragEnabled)
        {
			if( parentDropItem.draggedItem != null )
				parentDropItem.draggedItem.SetAlpha(1f);

			parentDropItem.draggedItem = null;
			// ResetPositionRoutine reads dragHelper before its first yield, which runs inside
			// StartCoroutine, so clearing the field below does not lose the clone.
			ResetPosition();
        }
		dragHelper = null;
	}

	private void SetupItemDrag()
    {
		itemDragSetup = true;

		isScrolling = false;

		if (dragEnabled)
        {
			dragStartPosition = transform.position;
			parentDropItem.draggedItem = this;
			// Instantiate copies the whole object, this component included, so the clone is sized
			// and faded through the same API.
			dragHelper = Instantiate(gameObject);
			dragHelper.transform.SetParent(parentDropItem.canvas.transform);
			parentDropItem.dragHelper = dragHelper.GetComponent<NewUIDragItem>();
			parentDropItem.dragHelper.transform.position = transform.position;
			parentDropItem.dragHelper.SetDimensions(GetDimensions());
			parentDropItem.dragHelper.FadeIn(1f);
			parentDropItem.dragHelper.image.sprite = image.sprite;
			// Otherwise the clone under the pointer would catch raycasts and hide the drop targets
			// beneath it.
			parentDropItem.dragHelper.canvasGroup.blocksRaycasts = false;
			// The item's own position, where ResetPosition later sends the clone back.
			startPosition = parentDropItem.dragHelper.transform.position;

			// The original is dimmed while its clone is carried; OnEndDrag sets its alpha back to
			// 1.
			parentDropItem.draggedItem.FadeOut(0.3f);
			
		}
	}

	void Update()
	{
		mousePosition = Input.mousePosition;
	}

	private void ResetPosition()
    {
		StopCoroutine("ResetPositionRoutine");
		StartCoroutine("ResetPositionRoutine", startPosition);
    }

	private IEnumerator ResetPositionRoutine(Vector3 targetPosition)
    {
		NewUIDragItem helper = dragHelper.GetComponent<NewUIDragItem>();
		Vector3 routineStartPosition = helper.transform.position;
		float counter = 0f;
		
		helper.FadeOut(0f);
		while (counter < 1f)
        {
			float positionX = Mathfx.Coserp(routineStartPosition.x, targetPosition.x, counter);
			float positionY = Mathfx.Coserp(routineStartPosition.y, targetPosition.y, counter);
			float positionZ = Mathfx.Coserp(routineStartPosition.z, targetPosition.z, counter);

			helper.transform.position = new Vector3(positionX, positionY, positionZ);
			// With resetSpeed 3, the counter reaches 1 after about a third of a second.
			counter += Time.deltaTime * resetSpeed;
			yield return null;
        }

		helper.transform.position = targetPosition;
		Destroy(helper.gameObject);
		targetPosition = Vector3.zero;
		yield break;
    }


	public NewUIRect MoveTo(NewUIDragItem dragItem)
    {
		StopCoroutine("MoveToRoutine");
		moveToCounter = 0f;
		StartCoroutine("MoveToRoutine", dragItem);
		return this;
	}

	public IEnumerator MoveToRoutine(NewUIDragItem targetDragItem)
    {
		Vector3 routineStartPosition = transform.position;
		while (moveToCounter < 1f)
		{
			// The target is read every frame, so the move follows a target that is itself moving;
			// it takes about one second.
			float positionX = Mathfx.Coserp(routineStartPosition.x, targetDragItem.transform.position.x, moveToCounter);
			float positionY = Mathfx.Coserp(routineStartPosition.y, targetDragItem.transform.position.y, moveToCounter);
			float positionZ = Mathfx.Coserp(routineStartPosition.z, targetDragItem.transform.position.z, moveToCounter);

			transform.position = new Vector3(positionX, positionY, positionZ);
			moveToCounter += Time.deltaTime;
			yield return null;
		}

		transform.position = targetDragItem.transform.position;
		yield break;
	}

	public NewUIDragItem SetParentDropItem(NewUIDropItem parentDropItem)
    {
		this.parentDropItem = parentDropItem;
		return this;
    }
}
