/*
 * Control type with no behavior beyond the base controls.
 */
using UnityEngine;

public class X_Controls_Passive : X_Controls
{
	
}
