/*
 * Component whose Pressed method has an empty body, so calling it has no effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenInventoryButton : MonoBehaviour {
	public void Pressed() {
		
	}
}
