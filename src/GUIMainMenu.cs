/*
 * Panel subclass with no members of its own, so all behaviour comes from Panel.
 */
using UnityEngine;

public class GUIMainMenu : Panel {

}
