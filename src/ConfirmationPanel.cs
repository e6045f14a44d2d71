/*
 * Panel subclass that adds no members of its own, so it behaves exactly as Panel.
 */
using UnityEngine;

public class ConfirmationPanel : Panel 
{
	#region Initializaiton

	#endregion



	#region General

	#endregion
}
