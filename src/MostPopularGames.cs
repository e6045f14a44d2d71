/*
 * Runs the base setup and then initializes the message, holder and grid with the same game.
 */
using UnityEngine;

public class MostPopularGames : SceneSetup {
	public Message message;
	public MostPopularHolder mostPopularHolder;
	public MostPopularGrid mostPopularGrid;

	public override void Initialization (Game game) {
		base.Initialization (game);
		message.Initialization (game);
		mostPopularHolder.Initialization (game);
		mostPopularGrid.Initialization (game);
	}
}
