using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup that shows an image, title and text, and can write edited texts back to the calling popup
/// power.
/// </summary>
public class InfoOverlay : Popup {
	public NewUIImage image;
	public EditableText title;
	public EditableText text;
	public EditableTextForm editableTextForm;
	public X_PopupPower callingPopupPower;

	public override void Initialization (Game game){
        base.Initialization (game);
		title.Initialization (game);
		text.Initialization (game);
		editableTextForm.Initialization(game);
    }


	/// <summary>
	/// Sets the image.
	/// </summary>
	/// <returns>The image.</returns>
	/// <param name="sprite">Sprite.</param>
	public InfoOverlay SetImage(Sprite sprite) {
		image.image.sprite = sprite;
		return this;
	}

	/// <summary>
	/// Sets the title.
	/// </summary>
	/// <returns>The title.</returns>
	/// <param name="title">Title.</param>
	public InfoOverlay SetTitle(string title) {
		this.title.text.text = title;
		return this;
	}

	/// <summary>
	/// Sets the text.
	/// </summary>
	/// <returns>The text.</returns>
	/// <param name="text">Text.</param>
	public InfoOverlay SetText(string text) {
		this.text.text.text = text;
		return this;
	}

	/// <summary>
	/// Clears image, title and text so nothing from the previous item remains when the overlay is
	/// reused.
	/// </summary>
	public InfoOverlay ResetOverlay() {
		ResetImage().ResetTitle().ResetText();
		return this;
	}

	public InfoOverlay ResetImage() {
		image.image.sprite = null;
		return this;
	}

	public InfoOverlay ResetTitle() {
		title.text.text = string.Empty;
		return this;
	}

	public InfoOverlay ResetText() {
		text.text.text = string.Empty;
		return this;
	}

	/// <summary>
	/// If the form's confirm button has been pressed, the calling popup power's title and text will be updated 
	/// </summary>
	/// <returns>The info overlay.</returns>
	/// <param name="callingPopupPower">Calling popup power.</param>
	public InfoOverlay SetupEditableTextFormCallbacks(X_PopupPower callingPopupPower) {
		// The confirm callback must be set here on every open, because StoreInfoOverlayTexts
		// clears it after one use.
		this.callingPopupPower = callingPopupPower;
		editableTextForm.confirmButtonCallback = StoreInfoOverlayTexts;
		return this;
	}

	public void StoreInfoOverlayTexts(EditableTextForm editableTextForm) {
		// Clears the callback first so a later confirm cannot write into a popup power that no
		// longer owns the form.
		editableTextForm.confirmButtonCallback = null;
		// Copies the current label texts, so edits must already be applied to title and text
		// before confirm fires.
		callingPopupPower.popupTitle = title.text.text;
		callingPopupPower.popupText = text.text.text;
		Debug.Log(callingPopupPower.popupText);
	}

	/// <summary>
	/// Pressed.
	/// </summary>
	public void Pressed() {
		// Taps close the overlay only in the editor state; in other states it stays open.
		if(game.gui.guiState == GuiState.editor) {
			Close();
		}
	}

	/// <summary>
	/// Close.
	/// </summary>
	public void Close() {
		FadeOut(0.0f);
	}

}
