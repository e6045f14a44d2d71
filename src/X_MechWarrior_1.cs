/*
 * Subclass of X_Asset that declares no members and inherits everything unchanged.
 */
using UnityEngine;

public class X_MechWarrior_1 : X_Asset 
{
	
}
