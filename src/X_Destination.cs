/*
 * Passive power whose Reach method takes no action.
 */
using UnityEngine;

public class X_Destination : X_PassivePower {
	
	public void Reach() {
		
	}
}
