/*
 * Passes a drag on to the listed parent scroll views when the drag starts mostly vertically, so
 * vertical swipes on this element still scroll its containers. The direction is decided once in
 * OnBeginDrag and held in scrollParent for the rest of that drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragParentScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public ScrollRect[] scrollRects;
    bool scrollParent = true;

    #region General

    public void OnBeginDrag(PointerEventData pointerEventData)
    {
        // For example, a first delta of (3, 10) forwards the drag, while (10, 3) or an exact tie
        // such as (5, 5) does not.
        scrollParent = Mathf.Abs(pointerEventData.delta.y) > Mathf.Abs(pointerEventData.delta.x);

        if (!scrollParent) return;

        foreach (ScrollRect scrollRect in scrollRects)
        {
            scrollRect.OnBeginDrag(pointerEventData);
        }
    }

    public void OnDrag(PointerEventData pointerEventData)
    {
        if (!scrollParent) return;

        foreach (ScrollRect scrollRect in scrollRects)
        {
            scrollRect.OnDrag(pointerEventData);
        }
    }

    public void OnEndDrag(PointerEventData pointerEventData)
    {
        if (!scrollParent) return;

        foreach (ScrollRect scrollRect in scrollRects)
        {
            scrollRect.OnEndDrag(pointerEventData);
        }

        scrollParent = true;
    }

    #endregion
}
