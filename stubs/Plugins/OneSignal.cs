// Stand-in for the OneSignal push SDK (OneSignal builder API and its notification types); no push service here.
using System.Collections.Generic;

public class OneSignal
{
	public delegate void NotificationReceived(OSNotification notification);
	public delegate void NotificationOpened(OSNotificationOpenedResult result);

	public enum OSInFocusDisplayOption
	{
		None,
		InAppAlert,
		Notification,
	}

	public class UnityBuilder
	{
		public string appID;
		/// <summary>
		/// No notification ever arrives in this stub, so this delegate is stored but never called.
		/// </summary>
		public NotificationReceived notificationReceivedDelegate;
		public NotificationOpened notificationOpenedDelegate;

		public UnityBuilder HandleNotificationReceived(NotificationReceived inNotificationReceivedDelegate)
		{
			notificationReceivedDelegate = inNotificationReceivedDelegate;
			return this;
		}

		public UnityBuilder HandleNotificationOpened(NotificationOpened inNotificationOpenedDelegate)
		{
			notificationOpenedDelegate = inNotificationOpenedDelegate;
			return this;
		}

		/// <summary>
		/// Only keeps this builder for OpenNotification; the SDK starts its initialization here.
		/// </summary>
		public void EndInit()
		{
			builder = this;
		}
	}

	static UnityBuilder builder;

	/// <summary>
	/// Only stored; it changes nothing here.
	/// </summary>
	public static OSInFocusDisplayOption inFocusDisplayType { get; set; }

	public static UnityBuilder StartInit(string appID)
	{
		return new UnityBuilder { appID = appID };
	}

	// Never subscribed, no user id.
	public static OSPermissionSubscriptionState GetPermissionSubscriptionState()
	{
		return new OSPermissionSubscriptionState();
	}

	// Test and host hook: the user opens a notification; goes to the handler registered by EndInit, if any.
	public static void OpenNotification(string actionID, Dictionary<string, object> additionalData)
	{
		if (builder == null || builder.notificationOpenedDelegate == null)
			return;
		OSNotificationOpenedResult result = new OSNotificationOpenedResult();
		result.action.actionID = actionID;
		result.notification.payload.additionalData = additionalData;
		builder.notificationOpenedDelegate(result);
	}
}

public class OSNotificationPayload
{
	public Dictionary<string, object> additionalData;
}

public class OSNotification
{
	public OSNotificationPayload payload = new OSNotificationPayload();
}

public class OSNotificationAction
{
	public string actionID;
}

public class OSNotificationOpenedResult
{
	public OSNotificationAction action = new OSNotificationAction();
	public OSNotification notification = new OSNotification();
}

public class OSSubscriptionState
{
	public bool subscribed;
	public string userId;
}

public class OSPermissionSubscriptionState
{
	public OSSubscriptionState subscriptionStatus = new OSSubscriptionState();
}
