using UnityEngine;

/*
 * A main menu panel is a menu with multiple categories of buttons underneat it. The sub-categories are either "MenuPanelButtonGroup" or "MenuPanel"
 */
public class MenuPanel : MonoBehaviour {
	


}
