/*
 * On click, stores the current news item's idSlug as a PlayerPrefs key with value 1, so NewsPopup
 * skips that item on later loads.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class NewsPopupCancelButton : PopupCancelButton {
	public NewsPopup newsPopup;

	public override void OnClick () {
		base.OnClick ();
		PlayerPrefs.SetInt(newsPopup.newsItem.idSlug, 1);
	}
}
