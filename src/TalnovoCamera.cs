using UnityEngine;

/// <summary>
/// Base of the gameplay cameras; Cameras initializes every camera of this type.
/// </summary>
public class TalnovoCamera : MonoBehaviour
{
	[HideInInspector] public Game game;

	public virtual void Initialization(Game game)
	{
		this.game = game;
	}
}
