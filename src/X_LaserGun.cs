/*
 * Subclass of X_Asset that declares no members and inherits everything unchanged.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class X_LaserGun : X_Asset
{
	
}
