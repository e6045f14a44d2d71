/*
 * Holds the player notes and action notes. Initialization stores game, activates this object, and
 * then initializes both notes components.
 */
using UnityEngine;
using UnityEngine.UI;

public class Interactives : MonoBehaviour {
	private Game game;
	public PlayerNotes playerNotes;
	public ActionNotes actionNotes;

	/// <summary>
	/// Initialization the specified game.
	/// </summary>
	/// <param name="game">Game.</param>
	public void Initialization(Game game){
		this.game = game;
		gameObject.SetActive(true);

		playerNotes.Initialization(game);
		actionNotes.Initialization(game);
	}
}
