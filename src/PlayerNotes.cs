using UnityEngine;

/// <summary>
/// Creates a player note under this transform for each asset that gets player controls.
/// </summary>
public class PlayerNotes : MonoBehaviour
{
	private Game game;

	public GameObject playerNotePrefab;

	public void Initialization(Game game)
	{
		this.game = game;
	}

	public PlayerNote AddPlayerNote(X_Asset asset)
	{
		GameObject noteObject = Instantiate(playerNotePrefab, Vector3.zero, Quaternion.identity) as GameObject;
		// Parented with worldPositionStays false so the UI layout is kept.
		noteObject.transform.SetParent(transform, false);

		PlayerNote playerNote = noteObject.GetComponent<PlayerNote>();
		playerNote.Initialization(game, asset);
		return playerNote;
	}
}
