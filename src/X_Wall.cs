/*
 * Subclass of X_Asset that declares no members of its own.
 */
using UnityEngine;

public class X_Wall : X_Asset
{
	
}
