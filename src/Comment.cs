/*
 * Holds the three text fields a single comment row displays.
 */
using UnityEngine;
using UnityEngine.UI;

public class Comment : Panel
{
	public Text comment;
	public Text author;
	public Text date;
}
