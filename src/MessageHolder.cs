/*
 * Panel that holds a reference to a single Message.
 */
using UnityEngine;

public class MessageHolder : Panel {
	public Message message;
}
