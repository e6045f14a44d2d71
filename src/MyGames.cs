/*
 * Stores the game reference and holds a button holder and prefab; it creates no buttons itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyGames : MonoBehaviour
{
	private Game game;
	public RectTransform myGamesButtonsHolder;
	public MyGamesButton myGamesButtonPrefab;

	public void Initialization(Game game)
	{
		this.game = game;
	}
}
