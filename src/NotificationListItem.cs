/*
 * List entry for one notification. Initialization stores the game and the notification, shows the
 * title shortened through Core.EllipsifyOverflowString along with the full text, and initializes
 * the discard button.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotificationListItem : MonoBehaviour {
	protected int notificationId;
	protected Game game;
	protected Notification notification;
	public Text label;
	public Text info;
	public TalnovoButton discardButton;

	public virtual void Initialization (Game game, Notification notification) {
		this.game = game;
		// A null notification throws here, before any field is set.
		notificationId = notification.notificationId;
		this.notification = notification;
		label.text = Core.EllipsifyOverflowString (notification.title, 10, 0);
		info.text = notification.text;
		discardButton.Initialization (game);
	}
}
