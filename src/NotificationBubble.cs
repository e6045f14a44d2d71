/*
 * Panel with a text label and no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotificationBubble : Panel {
	public Text label;
}
