/*
 * Contract for components that are set up from a character GameObject.
 */
using UnityEngine;

public interface IInitializable {
	/// <summary>
	/// Receives the character GameObject that the implementer is being set up for.
	/// </summary>
	void Initialize(GameObject character);
}
