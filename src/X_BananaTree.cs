/*
 * Banana tree asset that adds nothing to the X_Asset base.
 */
using UnityEngine;

public class X_BananaTree : X_Asset
{
	#region references

	#endregion

	#region properties	

	#endregion

	#region initialization

	#endregion

	
}
