/*
 * Wraps a GridLayoutGroup. UpdateGridLayout sets every cell to the given size and returns this for
 * chaining.
 */
using UnityEngine;
using UnityEngine.UI;

public class FullWidthGrid : NewUIRect
{
	#region Variables

    private Game game;

	public GridLayoutGroup gridLayoutGroup;
    
	#endregion

	#region General

    public void Initialization(Game game)
	{
        this.game = game;
	}

	public FullWidthGrid UpdateGridLayout(Vector2 dimensions)
	{
		gridLayoutGroup.cellSize = dimensions;

        return this;
	}

	#endregion
}
