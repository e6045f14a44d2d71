using UnityEngine;

/// <summary>
/// Creates prompts and helpers under this transform.
/// </summary>
public class ActionNotes : MonoBehaviour
{
	private Game game;

	public GameObject actionNotePrefab;
	public GameObject actionNoteHelper_DismountPrefab;

	public void Initialization(Game game)
	{
		this.game = game;
	}

	public void AddActionNote(X_Asset asset, PlayerAction playerAction)
	{
		GameObject i = Instantiate(actionNotePrefab, Vector3.zero, Quaternion.identity) as GameObject;
		// Parented with worldPositionStays false so the UI layout is kept.
		i.transform.SetParent(transform, false);

		ActionNote actionNote = i.GetComponent<ActionNote>();
		actionNote.Initialization(game, asset, playerAction);
	}

	public void AddActionNoteHelper(X_Asset asset, GameObject actionNoteHelperSpecificPrefab)
	{
		GameObject i = Instantiate(actionNoteHelperSpecificPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		i.transform.SetParent(transform, false);

		ActionNoteHelper actionNoteHelper = i.GetComponent<ActionNoteHelper>();
		actionNoteHelper.Initialization(game, asset);
	}
}
