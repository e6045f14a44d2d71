/*
 * Configures a reusable alert panel through chained setters and wires its own cancel and OK
 * buttons once in Awake. A caller resets it, sets the title and message, then either adds confirm
 * listeners or switches to notification mode before showing it. Both built-in buttons clear the
 * calling-button reference and fade the panel out with zero duration.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class AlertOverlay : Panel
{
	public Text title;
	public Text message;
	private Button callingButton;
	public Button confirmButton;
	public Button cancelButton;
	public Button okButton;
	public NotificationCallback notificationCallback = null;
	

	protected override void Awake()
	{
		base.Awake();
		// Cancel re-enables the button passed to SetCallingButton before clearing the reference,
		// so the control that opened the alert can be pressed again.
		cancelButton.onClick.AddListener(() =>
		{
			callingButton.interactable = true;
			UnsetCallingButton().FadeOut(0f);
		});

		okButton.onClick.AddListener(() =>
		{
			// The callback is cleared right after it runs, so each notification callback fires at
			// most once.
			if (notificationCallback != null)
			{
				notificationCallback.Invoke();
				notificationCallback = null;
			}

			UnsetCallingButton().FadeOut(0f);
		});
	}

	public AlertOverlay SetCallingButton(Button callingButton)
	{
		this.callingButton = callingButton;
		return this;
	}

	public AlertOverlay UnsetCallingButton()
	{
		callingButton = null;
		return this;
	}

	public AlertOverlay ResetConfirmButton()
	{
		confirmButton.onClick.RemoveAllListeners();
		return this;
	}

	public AlertOverlay SetTitle(string title)
	{
		this.title.text = title;
		return this;
	}

	public AlertOverlay SetMessage(string message)
	{
		this.message.text = message;
		return this;
	}

	public AlertOverlay SetupForNotification()
	{
		confirmButton.gameObject.SetActive(false);
		cancelButton.gameObject.SetActive(false);
		okButton.gameObject.SetActive(true);
		return this;
	}

	/// <summary>
	/// Returns to confirm/cancel mode, removes every confirm listener, drops the calling button and
	/// empties both texts, so nothing from the previous alert carries over.
	/// </summary>
	public AlertOverlay Reset()
	{
		okButton.gameObject.SetActive(false);
		confirmButton.gameObject.SetActive(true);
		cancelButton.gameObject.SetActive(true);

		ResetConfirmButton();
		UnsetCallingButton();

		title.text = string.Empty;
		message.text = string.Empty;
		return this;
	}

	public delegate void NotificationCallback();
}
