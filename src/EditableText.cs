/*
 * Label that can be edited in place. Clicking it in the editor state opens every field of its
 * EditableTextForm; in any other state the click closes the info overlay. initialValue holds the
 * last committed text: Setup starts an edit, Store commits it and Restore reverts it.
 */
using UnityEngine;
using UnityEngine.UI;

public class EditableText : TalnovoButton
{
    #region Variables

    private EditableTextForm editableTextForm;
    public EditableTextInputField inputField;
    public Text text;

    private string initialValue;

    #endregion

    #region Initializaiton

    public void Initialization(Game game, EditableTextForm editableTextForm)
    {
		this.editableTextForm = editableTextForm;

		inputField.Initialization(game);

        // Every keystroke updates the visible label, which is why Restore has to write
        // initialValue back on cancel.
        inputField.inputField.onValueChanged.AddListener(delegate
        {
            UpdateEditableText(inputField.inputField.text);
        });
	}

    public EditableText UpdateEditableText(string text)
    {
        this.text.text = text;

        return this;
    }

    #endregion

    #region Collection

    public override void OnClick()
    {
        if (game.gui.guiState == GuiState.editor)
        {
            base.OnClick();

            editableTextForm.ShowAllEditableFields();

            // Focuses this field's input after all fields have been opened, so typing starts in
            // the label that was clicked.
            inputField.inputField.ActivateInputField();
        }
        else
        {
            game.gui.infoOverlay.Close();
        }
    }

	#endregion

    #region General

    public EditableText Setup()
    {
        initialValue = text.text;
        inputField.inputField.text = initialValue;
        this.inputField.Show();
        this.inputField.background.Show();

        return this;
    }

    public EditableText Store()
    {
        initialValue = text.text;

        // Store reuses Restore only for hiding. Because initialValue was just set from the label,
        // the label keeps the edited text.
        Restore();

        return this;
    }

    public EditableText Restore()
    {
        text.text = initialValue;
        this.inputField.Hide();
        this.inputField.background.Hide();

        return this;
    }

    #endregion
}
