/*
 * Holds an id and a Text; SetLocalizedText replaces that Text's content.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedText : MonoBehaviour
{
	private Game game;
	public int id;
	public Text text;

	public void SetLocalizedText(string text)
	{
		this.text.text = text;
	}
}
