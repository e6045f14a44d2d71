using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Holds the scroll rect that the inventory items forward their scroll gestures to.
/// </summary>
public class InventoryItems : MonoBehaviour {
	public ScrollRect scrollRect;

	/// <summary>
	/// Raises the begin drag event.
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public virtual void OnBeginDrag(PointerEventData eventData) {
		scrollRect.OnBeginDrag(eventData);
	}

	/// <summary>
	/// Raises the drag event.
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public virtual void OnDrag(PointerEventData eventData) {
		scrollRect.OnDrag(eventData);
	}

	/// <summary>
	/// Raises the end drag event.
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public virtual void OnEndDrag(PointerEventData eventData) {
		scrollRect.OnEndDrag(eventData);    
	}
}
