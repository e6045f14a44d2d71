/*
 * Stores the game and initializes the previous and next buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class NavButtonsHolder : Panel {
	private Game game;
	public PreviousButton previousButton;
	public NextButton nextButton;

	public void Initialization (Game game) {
		this.game = game;
		previousButton.Initialization (game);
		nextButton.Initialization (game);
	}
}
