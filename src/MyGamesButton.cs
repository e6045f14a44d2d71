/*
 * Button carrying title and date text fields, with no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyGamesButton : TalnovoButton {
	public Text title;
	public Text date;
}
