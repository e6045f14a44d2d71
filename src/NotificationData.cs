/*
 * Serializable shapes for notification data: a wrapper holding an array, and one record per
 * notification with ids, texts, a term slug and a status.
 */
using UnityEngine;

[System.Serializable]
public class NotificationData
{
    public Notification[] notifications;
}

[System.Serializable]
public class Notification
{
    public int notificationId;
    public int targetUserId;
    public string title;
    public string text;
    public string termSlug;
    public string status;

}
