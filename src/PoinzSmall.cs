using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small points popup: rises from its target's screen position for one second, then goes back to
/// the GetPoinzOverlay pool.
/// </summary>
public class PoinzSmall : MonoBehaviour
{
	private Game game;
	public Text label;

	public void Initialization(Game game)
	{
		this.game = game;
	}

	public void DoPoinzSmall(int poinz, Transform target)
	{
		gameObject.SetActive(true);
		label.text = (poinz > 0 ? "+" : "") + poinz;
		StartCoroutine(PoinzSmallRoutine(target));
	}

	private IEnumerator PoinzSmallRoutine(Transform target)
	{
		float counter = 0f;
		while (counter < 1f)
		{
			if (target != null && game.controls.cameras.activeCamera)
			{
				transform.position = game.controls.cameras.activeCamera.WorldToScreenPoint(target.position) + Vector3.up * 50f * counter;
			}
			counter += Time.deltaTime;
			yield return null;
		}
		game.gui.getPoinzOverlay.PoinzSmallToPool(this);
	}
}
