using UnityEngine;

/// <summary>
/// Opens the alert overlay with this button's title and message. Cancel there re-enables the button.
/// </summary>
public class TriggerAlertButton : TalnovoButton
{
	public string title;
	public string message;

	public override void OnClick()
	{
		base.OnClick();

		game.gui.alertOverlay
			.Reset()
			.SetCallingButton(button)
			.SetTitle(title)
			.SetMessage(message)
			.FadeIn(1f);
	}
}
