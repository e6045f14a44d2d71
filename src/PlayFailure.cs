using UnityEngine;

/// <summary>
/// Failure screen of the play state with no added behaviour, the twin of EditorFailure.
/// </summary>
public class PlayFailure : Failure
{
	#region Initializaiton

	#endregion
}
