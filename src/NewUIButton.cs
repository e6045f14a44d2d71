/*
 * Wraps a Unity Button in a fading canvas group. On start it fades fully in when the button is
 * interactable, or down to minAlpha when not. While interactable, hovering tints the extra
 * graphics toward the button's highlighted color and shows an optional tooltip. Leaving the button
 * reverses both. The enable and disable methods return the instance so calls can be chained.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class NewUIButton : NewUICanvasGroup, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler {

    public Button button;
    public NewUIImage[] additionalTargetGraphics;

    Color normalColor;
    Color highlightedColor;

    #region PointerCode

    CursorMode cursorMode = CursorMode.ForceSoftware;
    Vector2 hotSpot = new Vector2(9,5);
    Texture2D cursorTexture;

    #endregion

    #region Tooltip

    public Tooltip tooltip;

    #endregion

    public NewUIText label;

    /// <summary>
    /// Gates every tooltip fade in the pointer handlers; disabling it does not hide a tooltip
    /// already shown.
    /// </summary>
    bool tooltipEnabled = true;

    protected override void Awake() {
		base.Awake();

		cursorTexture = Resources.Load("Pointer") as Texture2D;

        button = GetComponent<Button>();

        // Read once from the Button's color block, which must sit on the same object.
        normalColor = button.colors.normalColor;
        highlightedColor = button.colors.highlightedColor;
    }

    public override void Start() {
		base.Start();

		// Checked only here, so a later EnableButton or DisableButton changes interactability
		// without fading.
		if(button.interactable)
            FadeIn(1f);
        else
            FadeOut(minAlpha);
    }

    public void OnPointerEnter(PointerEventData data) {
		if(button.interactable) {
			// Runs only when interactable, so a disabled button neither tints nor shows its
			// tooltip; the array must be assigned.
			foreach(NewUIImage additionalTargetGraphic in additionalTargetGraphics) {
				additionalTargetGraphic.ColorFadeIn(highlightedColor,0.1f);
			}
			
			if(tooltip!=null && tooltipEnabled)
				tooltip.FadeIn(1);
		}
    }

    public void OnPointerExit(PointerEventData data) {
		if(button.interactable) {
			foreach(NewUIImage additionalTargetGraphic in additionalTargetGraphics) {
				additionalTargetGraphic.ColorFadeOut(0.1f);
			}
			if(tooltip!=null && tooltipEnabled)
				tooltip.FadeOut(0f);
        }
    }

    public void OnPointerClick(PointerEventData data) {
		// Hides the tooltip on click even when the button is not interactable.
		if(tooltip!=null && tooltipEnabled)
			tooltip.FadeOut(0f);
    }

    public void OnPointerDown(PointerEventData data) {
    }

    public void OnPointerUp(PointerEventData data) {
    }

    public NewUIButton DisableButton() {
        button.interactable = false;
        return this;
    }

    public NewUIButton EnableButton() {
        button.interactable = true;
        return this;
    }

    public NewUIButton DisableTooltip() {
        tooltipEnabled=false;
        return this;
    }

    public NewUIButton EnableTooltip() {
        tooltipEnabled=true;
        return this;
    }
}
