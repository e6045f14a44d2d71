using System;
using UnityEngine;

/**
 * Custom Action for steps once they are completed.
 * Needed for completing a bunch of blueprints, maybe for characterUpgrades and other stuff.
 * Simple way to create new Actions by enum.
 */
[Serializable]
public class PlayerAction
{
	/// <summary>
	/// None, Custom or Mount; the chosen value picks the action run when a step completes.
	/// </summary>
	public ActionType actionType;

	public enum ActionType
	{
		None,
		Custom,
		Mount
	}
}
