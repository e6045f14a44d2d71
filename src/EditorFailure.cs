/*
 * Failure subclass with no members of its own, so it behaves exactly as Failure.
 */
using UnityEngine;
using UnityEngine.UI;

public class EditorFailure : Failure
{
	#region Initializaiton

	#endregion
}
