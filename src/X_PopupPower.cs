/*
 * Carries an icon, a title and text for a popup, with default strings, and adds no behaviour.
 */
using UnityEngine;

public class X_PopupPower : X_Power {
	
	public Sprite popupIcon;
	public string popupTitle = "Cinema";
	public string popupText = "Do you like action movies?";
}
