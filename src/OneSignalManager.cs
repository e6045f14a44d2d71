/*
 * Starts the OneSignal SDK with AppID when the base class's Awake calls Init, and routes opened
 * and received notification callbacks into the base handlers.
 */
using UnityEngine;

public class OneSignalManager : PushNotificationsManager
{
	public string AppID;

	public void OneSignal_HandleNotificationOpened(OSNotificationOpenedResult result)
	{
		OnNotificationOpened (result);
	}

	public void OneSignal_HandleNotificationReceived (OSNotification notification)
	{
		OnNotificationReceived (notification);
	}

	public override void Init ()
	{
		OneSignal.StartInit (AppID)
			.HandleNotificationOpened(OneSignal_HandleNotificationOpened)
			.HandleNotificationReceived(OneSignal_HandleNotificationReceived)
			.EndInit();
	}
}
