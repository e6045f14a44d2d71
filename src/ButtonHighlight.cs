/*
 * Plays a repeating pulse over a UI or 3D target, scaling the image from 1 to 2 while fading it
 * out. StartHighlight starts the coroutine on the game only when no pulse is running, and
 * StopHighlight stops it and hides the image. The loop also ends by itself when the target becomes
 * null.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ButtonHighlight : MonoBehaviour
{
	private Game game;
	
	[HideInInspector]
	public bool isActive = false;
	
	private bool highlight = false;
	
	public Image image;
	private Color initialColor;
	
	private Coroutine highlightRoutine = null;
	
	private Transform target;
	private bool isTarget3D;

	public void Initialization(Game game)
	{
		this.game = game;
		initialColor = image.color;
	}
	
	public ButtonHighlight StartHighlight(Transform target, bool isTarget3D = false)
	{
		// The target fields are updated even while a pulse is already running, so the running
		// pulse follows the new target.
		this.isTarget3D = isTarget3D;
		this.target = target;

		if (!highlight)
		{
			gameObject.SetActive(true);
			
			highlight = true;

			if (highlightRoutine != null)
			{
				game.StopCoroutine(highlightRoutine);
			}
			
			highlightRoutine = game.StartCoroutine(HighlightRoutine());
		}
		return this;
	}
	
	public ButtonHighlight StopHighlight()
	{
		if (highlight)
		{
			if (highlightRoutine != null)
			{
				game.StopCoroutine(highlightRoutine);
			}
			
			// Alpha 0 hides the image without deactivating its object.
			initialColor.a = 0f;
			image.color = initialColor;

			highlight = false;

		}
		return this;
	}
	
	private IEnumerator HighlightRoutine()
	{
		while (highlight && target != null)
		{
			float counter = 0f;
			while (counter < 1f && target != null)
			{
				if (!isTarget3D)
				{
					transform.position = target.position;
				}
				else
				{
					// 3D targets are projected to screen space through the editor camera, so the
					// marker sits over them.
					transform.position = game.controls.cameras.editorCamera.mainCamera.GetComponent<Camera>().WorldToScreenPoint(target.position);
				}
				
				// The counter advances by frame time, so each pulse lasts about one second, with
				// scale eased from 1 to 2 and alpha from 1 to 0.
				float scaleValue = Mathfx.Sinerp(1f, 2f, counter);
				initialColor.a = Mathfx.Sinerp(1f, 0f, counter);
				transform.localScale = new Vector3(scaleValue, scaleValue, scaleValue);
				image.color = initialColor;
				
				counter += Time.deltaTime;
				yield return null;
			}
		}
		gameObject.SetActive(false);
		target = null;
		highlight = false;
		yield break;
	}
}
