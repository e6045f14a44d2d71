using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

/// <summary>
/// ScrollListItem triggers OnClick but only when the list item is hit and not when the list is dragged.
/// </summary>
public class ScrollListItem : TalnovoButton, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Drag events are forwarded to these so dragging across an item still scrolls the list.
    /// </summary>
    public ScrollRect[] scrollRects;

    protected bool isAbleToClick = true;

    public override void OnClick()
    {
        if (!isAbleToClick)
        {
            return;
        }

        base.OnClick();

        if (isLongClick)
        {
            return;
        }

        // Disables the button after a normal click so it can't be pressed twice; long clicks leave
        // it enabled.
        button.interactable = false;
    }

    public override void Initialization(Game game)
    {
        base.Initialization(game);
    }

    /// <summary>
    /// Executed when a drag begins within the object.
    /// </summary>
    public override void OnBeginDrag(PointerEventData pointerEventData)
    {
        // Blocks clicks while dragging, so releasing after a drag does not count as a tap.
        isAbleToClick = false;

        foreach (ScrollRect scrollRect in scrollRects)
        {
            scrollRect.OnBeginDrag(pointerEventData);
        }        
    }

    /// <summary>
    /// Executed while the mouse is dragging over the object.
    /// </summary>
    public override void OnDrag(PointerEventData pointerEventData)
    {
        foreach (ScrollRect scrollRect in scrollRects)
        {
            scrollRect.OnDrag(pointerEventData);
        }
    }

    /// <summary>
    /// Executed when the dragging ends.
    /// </summary>
    public override void OnEndDrag(PointerEventData pointerEventData)
    {
        StartCoroutine("ResetClickAbilityRoutine");

        foreach (ScrollRect scrollRect in scrollRects)
        {
            scrollRect.OnEndDrag(pointerEventData);
        }
    }

    IEnumerator ResetClickAbilityRoutine()
    {
        // Clicks are allowed again one frame later, after the release that ended the drag has been
        // handled.
        yield return null;

        isAbleToClick = true;
    }
}
