/*
 * SceneSetup subclass that adds no members of its own.
 */
using UnityEngine;

public class LoadScene : SceneSetup {
	#region Implementation

	#endregion
}
