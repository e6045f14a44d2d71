/*
 * Navigation button tied to one content panel. Initialization initializes the panel and gives it a
 * link back to this button, a click shows the panel, and ToggleIndex fades the index marker in or
 * out.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NavMenuButton : TalnovoButton {
	public NavMenu navMenu;
	public ContentPanel contentPanel;
	public NewUICanvasGroup navMenuIndex;

	public override void Initialization (Game game) {
		base.Initialization (game);

		contentPanel.Initialization (game);
		contentPanel.SetNavMenuButton (this);
	}

	public override void OnClick () {
		base.OnClick ();
		// base.OnClick always runs first, but showing the panel is skipped for long clicks, drags
		// and non-interactable buttons.
		if (isLongClick || isBeingDragged || !button.interactable) return;

		contentPanel.ShowPanel ();
	}

	public void ToggleIndex (bool toggle) {
		if (toggle) {
			navMenuIndex.FadeIn();
		} else {
			navMenuIndex.FadeOut();	
		}
	}
}
