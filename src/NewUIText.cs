/*
 * Text element that can force uppercase, both on its initial text and on every SetText call.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewUIText : NewUICanvasGroup
{
	public Text text;
	public bool uppercase;

	protected override void Awake()
	{
		base.Awake();
		text = GetComponent<Text>();
		if (uppercase)
			text.text = text.text.ToUpper();
	}

	public override void Start()
	{
		base.Start();
	}

	public Text SetText(string message)
	{
		if (uppercase)
			text.text = message.ToUpper();
		else
			text.text = message;

		// Width follows the text's preferred width; height stays fixed.
		rect.sizeDelta = new Vector2(text.preferredWidth, rect.sizeDelta.y);
		return text;
	}
}
