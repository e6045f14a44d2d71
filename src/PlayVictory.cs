using UnityEngine;

/// <summary>
/// Victory screen of the play state, the twin of EditorVictory without its undo and quick share.
/// </summary>
public class PlayVictory : Victory
{
	#region Initializaiton

	#endregion
}
