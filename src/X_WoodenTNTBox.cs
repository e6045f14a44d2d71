/*
 * Box asset that adds nothing to the X_Asset base.
 */
using UnityEngine;

public class X_WoodenTNTBox : X_Asset
{
	#region references

	#endregion

	#region properties	

	#endregion

	#region initialization

	#endregion
}
