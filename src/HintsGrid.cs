using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows and hides the hint title and hint grid together; both methods return this so calls can be
/// chained.
/// </summary>
public class HintsGrid : MonoBehaviour {
	private Game game;
	public NewUICanvasGroup hintsTitle;
	public NewUICanvasGroup hintsGrid;
	public ResponsiveLayoutElement lineHolder;

	/// <summary>
	/// Initialization the specified game.
	/// </summary>
	/// <param name="game">Game.</param>
	public void Initialization(Game game){
		this.game = game;
	}

	/// <summary>
	/// Shows the grid.
	/// </summary>
	/// <returns>The grid.</returns>
	public HintsGrid ShowGrid() {
		hintsTitle.FadeIn(1.0f);
		hintsGrid.FadeIn(1.0f);
		return this;
	}

	/// <summary>
	/// Hides the grid.
	/// </summary>
	/// <returns>The grid.</returns>
	public HintsGrid HideGrid() {
		// Hiding uses a zero-length fade so the grid disappears at once, while showing fades in
		// over one second.
		hintsTitle.FadeOut(0.0f);
		hintsGrid.FadeOut(0.0f);
		return this;	
	}
}
