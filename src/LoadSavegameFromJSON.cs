/*
 * Panel holding a JSON save string and a private button reference.
 */
using UnityEngine;

public class LoadSavegameFromJSON : Panel {
	private LoadSavegameFromJSONButton loadButton;
	public string jsonString;
}
