using UnityEngine;

/// <summary>
/// Hides the popup it sits in.
/// </summary>
public class PopupCancelButton : TalnovoButton
{
	public override void OnClick()
	{
		base.OnClick();
		GetComponentInParent<Popup>().HidePopup();
	}
}
