/*
 * Spawns action notes and helpers as UI children of this object and hands each the shared Game
 * reference. Initialization must run first so that reference is set.
 */
using UnityEngine;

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
		GameObject noteObject = Instantiate(actionNotePrefab, Vector3.zero, Quaternion.identity) as GameObject;
		// With worldPositionStays false, the prefab keeps its local layout under the new parent.
		noteObject.transform.SetParent(transform, false);

		ActionNote actionNote = noteObject.GetComponent<ActionNote>();
		actionNote.Initialization(game, asset, playerAction);
	}

	public void AddActionNoteHelper(X_Asset asset, GameObject actionNoteHelperSpecificPrefab)
	{
		GameObject noteObject = Instantiate(actionNoteHelperSpecificPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		noteObject.transform.SetParent(transform, false);

		// The prefab must carry an ActionNoteHelper or a subclass of it, and the virtual
		// Initialization then runs the subclass's override.
		ActionNoteHelper actionNoteHelper = noteObject.GetComponent<ActionNoteHelper>();
		actionNoteHelper.Initialization(game, asset);
	}
}
