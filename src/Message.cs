/*
 * Text panel that captures its inspector text as the default at Initialization, so SetMessage can
 * replace it and ResetMessage can restore it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Message : Panel {
	private Game game;
	public Text text;
	private string defaultMessage;

	public void Initialization(Game game) {
		this.game = game;
		defaultMessage = text.text;
	}

	public Message SetMessage(string message) {
		text.text = message;
		return this;
	}

	public Message ResetMessage() {
		text.text = defaultMessage;
		return this;
	}
}
