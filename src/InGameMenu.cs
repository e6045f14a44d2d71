/*
 * TogglePanel subclass with an empty body that adds no behavior of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameMenu : TogglePanel {

	#region Implementation

	#endregion

}
