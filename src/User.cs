using UnityEngine;

/// <summary>
/// Sits on "_Gamepack" and holds the packs the game offers, set in the Inspector.
/// </summary>
public class User : MonoBehaviour
{
	[HideInInspector]
	public Game game;
	public Pack[] packs = new Pack[0];

	public void Initialization(Game game)
	{
		this.game = game;
	}
}
