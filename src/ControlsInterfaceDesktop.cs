/*
 * Empty component that ControlsInterface finds to toggle the desktop panel.
 */
using UnityEngine;

public class ControlsInterfaceDesktop : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
	
}
