/*
 * Holds an Inspector flag for choosing mouse input, which no code shown here reads.
 */
using UnityEngine;

public class SwitchMouseTouch : MonoBehaviour {
	public bool useMouse;
}
