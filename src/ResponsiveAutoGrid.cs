using UnityEngine;

/// <summary>
/// Grid panel that only stores the game reference.
/// </summary>
public class ResponsiveAutoGrid : Panel
{
	protected Game game;

	public void Initialization(Game game)
	{
		this.game = game;
	}
}
