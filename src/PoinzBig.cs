using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Big points popup, shown for one second. The overlay shows no other big popup meanwhile.
/// </summary>
public class PoinzBig : MonoBehaviour
{
	private Game game;
	public Text label;

	public void Initialization(Game game)
	{
		this.game = game;
	}

	public void DoPoinzBig(int poinz)
	{
		label.text = (poinz > 0 ? "+" : "") + poinz;
		gameObject.SetActive(true);
		game.gui.getPoinzOverlay.showingPoinzBig = true;
		// Runs on game, so the flag is cleared even when the overlay deactivates this popup early.
		game.StartCoroutine(PoinzBigRoutine());
	}

	private IEnumerator PoinzBigRoutine()
	{
		yield return new WaitForSeconds(1f);
		gameObject.SetActive(false);
		game.gui.getPoinzOverlay.showingPoinzBig = false;
	}
}
