/*
 * Passive power whose Spawn method takes no action.
 */
using UnityEngine;

public class X_GetSpawned : X_PassivePower {
	
	public void Spawn() {
	
	}
}
