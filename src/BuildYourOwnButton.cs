/*
 * Opens the target content panel on a plain click, ignoring long clicks, drags and clicks while
 * the button is not interactable.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildYourOwnButton : TalnovoButton
{
	public ContentPanel targetPanel;
	
	public override void OnClick()
	{
		base.OnClick();
		if (isLongClick || isBeingDragged || !button.interactable)
		{
			return;
		}
		
		targetPanel.ShowPanel();
	}
}
