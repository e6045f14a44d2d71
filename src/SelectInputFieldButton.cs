/*
 * A button placed over an InputField: a plain tap enables the field and gives it focus while
 * disabling the button, and ResetInputField reverses both. Drag events on the button are forwarded
 * to the listed ScrollRects so content behind it still scrolls when a drag starts on the button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// Toggles an UI Input Field
public class SelectInputFieldButton : TalnovoButton
{
    public InputField inputField;
    public ScrollRect[] dragScrollRects;

    public override void OnClick()
    {   
        base.OnClick();
        
        // Taps the base button flags as drags or long clicks do not open the field.
        if(!isBeingDragged && !isLongClick)
        {
            SetupInputField();
        }
    }

    public void SetupInputField()
    {
        inputField.enabled = true;
        button.enabled = false;
        inputField.ActivateInputField();
    }

    public void ResetInputField()
    {
        inputField.enabled = false;
        button.enabled = true;
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);

        // Each ScrollRect receives the same event data the button got, so all of them move
        // together.
        foreach (ScrollRect scrollRect in dragScrollRects)
        {
            scrollRect.OnBeginDrag(eventData);
        }
    }

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);

        foreach (ScrollRect scrollRect in dragScrollRects)
        {
            scrollRect.OnDrag(eventData);
        }
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);

        foreach (ScrollRect scrollRect in dragScrollRects)
        {
            scrollRect.OnEndDrag(eventData);
        }
    }
}
