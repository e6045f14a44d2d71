/*
 * Holds two UnityEvent fields wired in the inspector; this class never invokes them.
 */
using UnityEngine;
using UnityEngine.Events;

public class CreatorEventHandler : MonoBehaviour
{

	public
	UnityEvent onSwitchToEditor;

	public
	UnityEvent onSwitchToMainMenu;
}
