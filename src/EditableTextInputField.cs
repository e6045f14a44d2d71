/*
 * Canvas-group wrapper that pairs an EditableInputField with its background rect, which
 * EditableText shows and hides together. Initialization passes the Game on to the inner field.
 */
using UnityEngine;
using UnityEngine.UI;

public class EditableTextInputField : NewUICanvasGroup
{
    #region Variables

    private Game game;

    public EditableInputField inputField;
    public NewUIRect background;

    #endregion

    #region Initializaiton

    public void Initialization(Game game)
    {
        this.game = game;

        inputField.Initialization(game);
    }

    #endregion
}
