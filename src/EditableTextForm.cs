/*
 * Groups editable texts with one shared pair of confirm and cancel buttons. ShowAllEditableFields
 * puts every text into edit mode and shows the buttons. Confirm commits each text and cancel
 * reverts each; both then hide the buttons and invoke their optional callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class EditableTextForm : MonoBehaviour 
{
    #region Delegates

    [HideInInspector]
    public delegate void ButtonCallback(EditableTextForm editableTextForm);
    
    #endregion

    #region Variables

    private Game game;

    public EditableText[] editableTexts;

	public TalnovoButton confirmButton;
	public TalnovoButton cancelButton;

    public NewUIRect buttonsHolder;

    /// <summary>
    /// Null unless assigned; the click handlers check for null before calling either callback.
    /// </summary>
    [HideInInspector]
    public ButtonCallback confirmButtonCallback;

    [HideInInspector]
    public ButtonCallback cancelButtonCallback;
    #endregion

    #region General

    public void Initialization(Game game)
    {
		this.game = game;

		confirmButton.Initialization(game);
		cancelButton.Initialization(game);
        
		foreach (EditableText editableText in editableTexts)
        {
			editableText.Initialization(game, this);
        }

		// Restore runs for each text before the callback, so a cancel callback sees the original
		// values back in the labels.
		cancelButton.button.onClick.AddListener(delegate
        {
            foreach (var editableText in editableTexts)
            {
                editableText.Restore();
            }

            buttonsHolder.Hide();

            if (cancelButtonCallback != null) cancelButtonCallback(this);
        });

		// Store commits each text first, so the confirm callback reads the edited text from each
		// label.
		confirmButton.button.onClick.AddListener(delegate
        {
            foreach (var editableText in editableTexts)
            {
                editableText.Store();
            }

            buttonsHolder.Hide();

			if (confirmButtonCallback != null) confirmButtonCallback(this);
        });
    }

    public EditableTextForm ShowAllEditableFields()
    {
        foreach (var editableText in editableTexts)
        {
            editableText.Setup();
        }

        buttonsHolder.Show();

        return this;
    }

    #endregion
}
