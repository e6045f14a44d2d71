/*
 * Subclass of X_Style with an empty body that inherits all of its behaviour.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class X_Style_Scifi : X_Style
{
	
}
