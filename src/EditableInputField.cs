/*
 * InputField subclass that only stores the Game reference passed to Initialization.
 */
using UnityEngine;
using UnityEngine.UI;

public class EditableInputField : InputField 
{
	#region Variables

    private Game game;

    private bool isEnabled;

	#endregion

	#region Initializaiton

	public void Initialization(Game game)
    {
		this.game = game;
	}

	#endregion
}
