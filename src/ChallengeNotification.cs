/*
 * Notification list item whose Initialization only forwards to the base class.
 */
using UnityEngine.Networking;
using UnityEngine;
using UnityEngine.UI;

public class ChallengeNotification : NotificationListItem {

    public override void Initialization(Game game, Notification notification)
    {
        base.Initialization(game, notification);
    }
}
