/*
 * Sets an image's height from its sprite texture's aspect ratio and reruns whenever the game's
 * portrait state flips. Sizing runs as a coroutine on the game so it can wait until this object is
 * active in the hierarchy. Initialization must be called before orientation is polled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class AspectRatioController : NewUIImage
{
	protected Game game;
	public LayoutElement layoutElement;
	
	private IEnumerator updateSizeRoutine = null;
	private bool isPortrait = false;
	private bool isInitialized = false;
	
	protected override void Awake()
	{
		if (game == null)
		{
			game = GameObject.Find("_Game").GetComponent<Game>();
		}
	}
	
	public void Initialization(Game game)
	{
		this.game = game;
		isInitialized = true;
	}
	
	private void Update()
	{
		if (!isInitialized) return;
		
		// Caching the last orientation means UpdateSize runs only on a change, not every frame.
		if (isPortrait != game.IsPortrait())
		{
			isPortrait = game.IsPortrait();
			OnOrientationChange();
		}
	}
	
	private void OnOrientationChange()
	{
		UpdateSize();
	}
	
	public void UpdateSize(float maxWidth = 0f)
	{
		// Stopping the previous run first keeps only one sizing coroutine alive at a time.
		StopUpdateSizeRoutine();
		
		updateSizeRoutine = UpdateSizeRoutine(maxWidth);
		game.StartCoroutine(updateSizeRoutine);
	}
	
	public void StopUpdateSizeRoutine()
	{
		if (updateSizeRoutine != null && game != null)
		{
			game.StopCoroutine(updateSizeRoutine);
		}
	}

	public void OnDestroy()
	{
		StopUpdateSizeRoutine();
	}
	
	private IEnumerator UpdateSizeRoutine(float maxWidth = 0f)
	{
		// The image stays hidden while waiting and during the canvas rebuild, so no wrongly sized
		// frame is shown.
		canvasGroup.alpha = 0f;
		while (!gameObject.activeInHierarchy)
		{
			yield return null;
		}
		
		Canvas.ForceUpdateCanvases();
		canvasGroup.alpha = 1f;

		if (maxWidth > 0 && layoutElement != null)
		{
			layoutElement.minWidth = maxWidth;
			layoutElement.preferredWidth = maxWidth;
			Canvas.ForceUpdateCanvases();
		}

		float imageWidth = rect.rect.width;
		float targetHeight = 0f;
		if (image.sprite != null)
		{
			float spriteWidth = image.sprite.texture.width;
			float spriteHeight = image.sprite.texture.height;
			float aspectRatio = spriteWidth / spriteHeight;
			// Example: a 200x100 texture gives ratio 2, so a 300-wide rect gets height 150.
			// Without a sprite the height stays 0.
			targetHeight = imageWidth / aspectRatio;
		}
		
		if (layoutElement != null)
		{
			layoutElement.minHeight = targetHeight;
			layoutElement.preferredHeight = targetHeight;
		}
		else
		{
			rect.sizeDelta = new Vector2(rect.sizeDelta.x, targetHeight);
		}
	}
}
