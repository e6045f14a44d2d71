/*
 * Alert-triggering button with no members of its own; all of its behaviour comes from
 * TriggerAlertButton.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeleteButton : TriggerAlertButton 
{

	#region Initializaiton

	#endregion
}
