/*
 * Navigation button that, when clicked, stops its scene-loading coroutine and destroys the scene
 * buttons listed in its holder.
 */
using UnityEngine;
using System.Collections;

public class CommunityNavButton : NavButton
{
	public string postFormAction;
	public RectTransform buttonsHolder;
	protected IEnumerator loadGamesRoutine;
	protected int targetOffset;
	
	public override void OnClick()
	{
		base.OnClick();
		if (loadGamesRoutine != null)
		{
			game.StopCoroutine(loadGamesRoutine);
		}
		ClearButtons();
	}
	
	protected void ClearButtons()
	{
		// Iterating a RectTransform walks its direct children; children without a GameSceneButton
		// are skipped.
		foreach (RectTransform button in buttonsHolder)
		{
			GameSceneButton sceneButton = button.GetComponent<GameSceneButton>();
			if (sceneButton == null)
			{
				continue;
			}
			
			game.gui.guiScenes.community.sceneButtons.Remove(sceneButton);
			if (sceneButton.image.sprite != null && sceneButton.image.sprite.texture != null)
			{
				// Destroying the button object does not release the sprite's texture, so the
				// texture is destroyed separately.
				Destroy(sceneButton.image.sprite.texture);
			}
			
			Destroy(sceneButton.gameObject);
		}
	}
}
