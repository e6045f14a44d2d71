/*
 * Inventory entry button that shares pointer drags with its parent ScrollRect. A drag becomes an
 * item drag once the pointer condition in OnDrag holds; otherwise the events keep scrolling the
 * list. During an item drag the item fades and an optional DragHelper follows the mouse under the
 * GUI editor transform. On release Drop runs and the helper eases back to its start and hides. The
 * flags stopScrollRect, itemDragSetup and isScrolling carry state from OnDrag to OnEndDrag, which
 * clears them. A plain click shows the item's icon, name and description in the info overlay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InventoryItem : TalnovoButton, IBeginDragHandler, IDragHandler, IEndDragHandler {

	/// <summary>
	/// Set by Initialize and read by OnClick to fill the overlay.
	/// </summary>
	[HideInInspector] public X_Item item;

	public string slug;
	[HideInInspector] public NewUIDragItem dragItem;
	public Text label;

	/// <summary>
	/// World position of the drag helper when the item drag began; ResetPositionRoutine eases the
	/// helper back to it.
	/// </summary>
	[HideInInspector] private Vector3 startPosition;
	public InventoryItems parentInventoryHolder;

	/// <summary>
	/// Set once an item drag starts; while true, OnDrag no longer forwards events to the
	/// ScrollRect.
	/// </summary>
	private bool stopScrollRect;
	protected bool itemDragSetup;
	/// <summary>
	/// Set when a drag is treated as scrolling; OnEndDrag then returns before Drop.
	/// </summary>
	private bool isScrolling;
	private bool alreadyLogged = false;

	public DragHelper dragHelper;
	/// <summary>
	/// Multiplier on Time.deltaTime in ResetPositionRoutine; at 3 the return animation takes about
	/// a third of a second.
	/// </summary>
	private float resetSpeed = 3.0f;
	public bool dragEnabled = true;
	protected bool dragging = false;
	protected X_Asset draggingAsset;
	private Vector3 dragStartPosition = Vector3.zero;
	public Color iconColor = Color.white;
	public Color dragHelperIconColor = Color.white;
	private bool useDragHelper = true;

	/// <summary>
	/// Initialize the specified game, item and parentHolder.
	/// </summary>
	/// <param name="game">Game.</param>
	/// <param name="item">Item.</param>
	/// <param name="parentHolder">Parent holder.</param>
	public virtual void Initialize(X_Item item, Game game, InventoryItems parentInventoryHolder) {
		base.Initialization(game);
		this.game = game;
		this.item = item;

		// The sprites are only assigned when the item has an icon, but the helper is hidden either
		// way below.
		if (item.icon) {
			image.sprite = item.icon;
			image.color = iconColor;

			if (dragHelper != null) {
				dragHelper.image.sprite = image.sprite;
				dragHelper.image.color = dragHelperIconColor;
				dragHelper.Initialization(game, this);
			}
		}
		if (dragHelper != null) {
			dragHelper.Hide();
		}

		slug = item.slug;
		this.parentInventoryHolder = parentInventoryHolder;
	}

	/// <summary>
	/// Drop this instance.
	/// </summary>
	public virtual InventoryItem Drop() {
		return this;
	}

	/// <summary>
	/// Ends the drag custom functionality.
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public virtual void EndDrag(PointerEventData eventData) {
		dragging = false;
	}

	/// <summary>
	/// Dragging for custom functionality.
	/// </summary>
	public virtual void Dragging() {
	}



	public override void OnBeginDrag(PointerEventData eventData)
	{
		base.OnBeginDrag(eventData);

		// let scrollScript handle the drag 
		parentInventoryHolder.scrollRect.OnBeginDrag(eventData);
	}

	/// <summary>
	/// Because &amp;&amp; binds tighter than ||, the item drag starts in three cases: the pointer
	/// moved fast upward with little sideways motion while not scrolling, stopScrollRect is set, or
	/// GetPointerPositionCondition returns true, which this class always does. Thresholds are
	/// fractions of screen size per event divided by the DPI ratio. With a ratio of 1.5 on a 1000
	/// pixel tall screen, one event must move more than 500 pixels up.
	/// </summary>
	public override void OnDrag(PointerEventData eventData) {
		// start dragging if inventory item has been moved fast upwards
		if ((eventData.delta.y / Screen.height) > 0.75f / game.GetRatioToReferenceDPI() && 
			(eventData.delta.x / Screen.width) < 0.1f / game.GetRatioToReferenceDPI() && 
			!isScrolling || stopScrollRect || GetPointerPositionCondition(eventData.position)) {
			if (!alreadyLogged) {
				alreadyLogged = true;
			}

			// start itemDrag
			if (!itemDragSetup) {
					// SetupItemDrag sets itemDragSetup, so this branch runs once per drag.
					SetupItemDrag();
				stopScrollRect = true;
			}
		} else if (!stopScrollRect) {
			isScrolling = true;
		}

		if (itemDragSetup) {
				Dragging();
			if (dragEnabled && (parentInventoryHolder != null)) {
					if (dragHelper != null) {
						// The helper follows the raw mouse position, not eventData.position.
						dragHelper.transform.position = Input.mousePosition;
					}					
			}
		}

		// drag scrollScript if activated
		if (!stopScrollRect) {
			// Once stopScrollRect is set, the list stops scrolling for the rest of this drag.
			parentInventoryHolder.scrollRect.OnDrag(eventData);
		}
	}

	public override void OnEndDrag(PointerEventData eventData) {
		base.OnEndDrag(eventData);

		// EndDrag runs first for subclasses. The ScrollRect is told the drag ended even after an
		// item drag, so it can settle.
		EndDrag(eventData);

		parentInventoryHolder.scrollRect.OnEndDrag(eventData);
		stopScrollRect = false;
		itemDragSetup = false;
		alreadyLogged = false;

		// A scrolling drag clears its flag and skips Drop and the position reset.
		if (isScrolling) {
			isScrolling = false;
			return;
		}

		Drop();

		// Restores full alpha after the 0.3 second fade in SetupItemDrag and animates the helper
		// back.
		if (dragEnabled) {
			SetAlpha(1.0f);
			ResetPosition();
		}
	}

	private void SetupItemDrag() {	
		itemDragSetup = true;
		isScrolling = false;

		if (dragEnabled) {				
			if (dragHelper != null) {
				// The helper sits under the GUI editor transform while dragged;
				// ResetPositionRoutine calls ResetParent once it arrives.
				dragHelper.Reparent(game.gui.GetGuiEditor().transform);
			}

			dragStartPosition = transform.position;
			if (dragHelper != null) {
				dragHelper.transform.position = transform.position;
				startPosition = dragHelper.transform.position;
			}
			FadeOut(0.3f);
		}
	}

	/// <summary>
	/// Resets the position.
	/// </summary>
	void ResetPosition() {
		// Both calls use the name, so a running return animation is cancelled before a new one
		// begins.
		StopCoroutine("ResetPositionRoutine");
		StartCoroutine("ResetPositionRoutine", startPosition);
	}

	IEnumerator ResetPositionRoutine(Vector3 targetPosition) {
		if (dragHelper == null) {
			yield break;
		}
		// Interpolates from wherever the helper is now; Coserp eases each axis as counter goes
		// from 0 to 1.
		Vector3 routineStartPosition = dragHelper.transform.position;
		float counter = 0.0f;
		while (counter < 1.0f) {
			float positionX = 	Mathfx.Coserp(
				routineStartPosition.x, 
				targetPosition.x, 
				counter);
			float positionY = 	Mathfx.Coserp(
				routineStartPosition.y, 
				targetPosition.y, 
				counter);
			float positionZ = 	Mathfx.Coserp(
				routineStartPosition.z, 
				targetPosition.z, 
				counter);
			dragHelper.transform.position = new Vector3(positionX, positionY, positionZ);
			// At 60 frames per second deltaTime is about 0.0167, so counter rises about 0.05 per
			// frame and the loop ends after about 20 frames.
			counter += Time.deltaTime * resetSpeed;
			
			yield return null;
		}

		dragHelper.ResetParent();
		// The last interpolated frame used a counter below 1, so the helper is snapped exactly to
		// the target.
		dragHelper.transform.position = targetPosition;
		dragHelper.Hide();	
		targetPosition = Vector3.zero;
	}

	/// <summary>
	/// Moves to.
	/// </summary>
	/// <returns>The to.</returns>
	/// <param name="dragItem">Drag item.</param>
	public NewUIRect MoveTo(NewUIDragItem dragItem) {
		StopCoroutine("MoveToRoutine");
		// Resetting the counter restarts the move from the item's current position.
		moveToCounter = 0f;
		StartCoroutine("MoveToRoutine", dragItem);
		return this;
	}

	public IEnumerator MoveToRoutine(NewUIDragItem targetDragItem) {
		Vector3 routineStartPosition = transform.position;

		// The target position is read every frame, so a moving drag item is followed. Counter
		// grows by deltaTime, so the move takes about one second.
		while (moveToCounter < 1.0f) {
			float positionX = 	Mathfx.Coserp(
									routineStartPosition.x, 
				targetDragItem.transform.position.x, 
									moveToCounter);
			float positionY = 	Mathfx.Coserp(
									routineStartPosition.y, 
				targetDragItem.transform.position.y, 
									moveToCounter);
			float positionZ = 	Mathfx.Coserp(
									routineStartPosition.z, 
				targetDragItem.transform.position.z, 
									moveToCounter);
			transform.position = new Vector3(positionX, positionY, positionZ);
			moveToCounter += Time.deltaTime;
			yield return null;
		}

		transform.position = targetDragItem.transform.position;
	}

	protected virtual bool GetPointerPositionCondition(Vector2 pointerPosition) {
		return true;
	}

	public override void OnClick() {
		base.OnClick();

		// Long clicks and drags do not open the overlay.
		if(isLongClick || isBeingDragged) {
			return;
		}
		
		// The overlay is cleared, filled with this item's icon, name and description, and shown.
		game.gui.infoOverlay
		.ResetOverlay()
		.SetImage(item.icon)
		.SetTitle(item.name)
		.SetText(item.description)
		.ShowPopup();
	}
}
