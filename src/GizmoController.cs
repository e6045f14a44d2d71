/*
 * Drives the editor's scale and rotation gizmos for the asset selected in selectAndDrag. Each
 * editor frame it places eight scale handles on the corners of a slightly enlarged box around the
 * asset and sizes the rotation ring to the asset's bounds. A press whose raycast hits one of these
 * handles makes that handle active, and while the button stays down selectAndDrag is put into
 * transformation mode. While the button is held, the change in the cursor's screen distance from
 * the asset scales it, and the change in cursor x rotates it; the release clears the active
 * handle. Update only logs an error until Initialization supplies the Game.
 */
using UnityEngine;

public class GizmoController : MonoBehaviour {
	Game game;

	public GizmoHandler[] scaleHandlers;
	public RotationGizmoHandler rotationHandler;
	public Transform rotationGizmo;

	private GizmoHandler activeScaleHandler;
	private RotationGizmoHandler activeRotationHandler;

	private float currentDistance = 0.0f;
	private float lastDistance = 0.0f;
	private float deltaDistance = 0.0f;

	private float currentDistanceX = 0.0f;
	private float lastDistanceX = 0.0f;
	private float deltaDistanceX = 0.0f;

	private float lastAngle = 0.0f;
	private float deltaAngle = 0.0f;

	Vector3 currentPosition = Vector3.zero;
	Vector3 lastPosition = Vector3.zero;

	/// <summary>
	/// Starts true so that holding the button does not turn on transformation mode until a press
	/// has hit a handle.
	/// </summary>
	private bool isGroundSelected = true;

	private float scaleDelta = 1.0f;
	private float rotationAngle = 1.0f;

	X_Asset asset;

	/// <summary>
	/// Set only by a press taken in the editorActive sub-state, so the release handling below runs
	/// only for such presses.
	/// </summary>
	private bool isButtonClicked = false;

	public void Initialization (Game game) {
		this.game = game;

		currentPosition = Input.mousePosition;
		lastPosition = Input.mousePosition;
	}

	void UpdateScaling () {
		if (game.gui.guiState == GuiState.editor) {
			if (game.controls.selectAndDrag.GetSelectedAsset ()) {
				// The corners are recomputed every frame while an asset is selected, so the
				// handles follow the asset as it is scaled, rotated or moved; scaleHandlers needs
				// at least eight entries, with top corners 0 to 3 and bottom corners 4 to 7.
				Vector3[] positions = GetColliderVertexPositions (game.controls.selectAndDrag.GetSelectedAsset ());
				for (int i = 0; i < positions.Length; i++) {
					scaleHandlers [i].transform.position = positions [i];
					scaleHandlers [i].transform.rotation = game.controls.selectAndDrag.GetSelectedAsset ().transform.rotation;
				}

				float[] s = { game.controls.selectAndDrag.GetSelectedAsset ()._collider.bounds.size.x,
					game.controls.selectAndDrag.GetSelectedAsset ()._collider.bounds.size.y,
					game.controls.selectAndDrag.GetSelectedAsset ()._collider.bounds.size.z
				};

				float scaleValue = Mathf.Max (s);

				// The ring gets 1.2 times the largest bounds dimension; bounds of 2 by 1 by 3 give
				// a uniform scale of 3.6.
				rotationGizmo.localScale = new Vector3 (scaleValue * 1.2f, scaleValue * 1.2f, scaleValue * 1.2f);
				rotationGizmo.transform.position = game.controls.selectAndDrag.GetSelectedAsset ()._collider.bounds.center;
			}

			if (Input.GetMouseButton (0)) {


				if (game.controls.selectAndDrag.GetSelectedAsset () && !isGroundSelected)
					game.controls.selectAndDrag.SetTransformationMode (true);

				if (activeScaleHandler && game.controls.selectAndDrag.GetSelectedAsset ()) {
					// The deltas applied here were computed at the end of the previous frame, so
					// cursor movement takes effect one frame later.
					game.controls.selectAndDrag.GetSelectedAsset ().ScaleRelatively (scaleDelta);
				} else if (activeRotationHandler && game.controls.selectAndDrag.GetSelectedAsset ()) {
					game.controls.selectAndDrag.GetSelectedAsset ().RotateRelatively (deltaAngle);
				}
			}

			if (Input.GetMouseButtonDown (0) && game.gui.guiSubState == GuiSubState.editorActive) {
				isButtonClicked = true;
				// Seeding lastDistance with the current screen distance makes the first active
				// frame's scale delta zero instead of a jump from an old value.
				if (game.controls.selectAndDrag.GetSelectedAsset ())
					lastDistance = Vector2.Distance (Core.GetScreenPosition (game.controls.cameras.editorCamera.mainCamera.GetComponent<Camera> (), game.controls.selectAndDrag.GetSelectedAsset ().transform), Input.mousePosition);

				deltaDistance = 0.0f;
				lastDistanceX = Input.mousePosition.x;
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);

				if (Physics.Raycast (ray, out hit)) {
					isGroundSelected = true;

					// Any hit first clears transformation mode and marks the press as being on the
					// ground; the checks below undo that only when a gizmo handle was hit.
					game.controls.selectAndDrag.SetTransformationMode (false);

					foreach (GizmoHandler handler in scaleHandlers) {
						if (hit.collider == handler.gameObject.GetComponent<Collider> () && game.controls.selectAndDrag.GetSelectedAsset ()) {
							activeScaleHandler = handler;

							isGroundSelected = false;

							if (!game.controls.selectAndDrag.GetSelectedAsset ()) {
								game.controls.selectAndDrag.SetTransformationMode (true);
								Vector3[] positions = GetColliderVertexPositions (game.controls.selectAndDrag.GetSelectedAsset ());
								for (int i = 0; i < positions.Length; i++) {
									scaleHandlers [i].transform.position = positions [i];
									scaleHandlers [i].transform.rotation = game.controls.selectAndDrag.GetSelectedAsset ().transform.rotation;
								}

								float[] s = { game.controls.selectAndDrag.GetSelectedAsset ()._collider.bounds.size.x,
									game.controls.selectAndDrag.GetSelectedAsset ()._collider.bounds.size.y,
									game.controls.selectAndDrag.GetSelectedAsset ()._collider.bounds.size.z
								};

								float scaleValue = Mathf.Max (s);

								rotationGizmo.localScale = new Vector3 (scaleValue * 1.2f, scaleValue * 1.2f, scaleValue * 1.2f);
								rotationGizmo.transform.position = game.controls.selectAndDrag.GetSelectedAsset ()._collider.bounds.center;
							}
							break;
						}
					}

					if (!activeRotationHandler && game.controls.selectAndDrag.GetSelectedAsset () && hit.collider == rotationHandler.gameObject.GetComponent<Collider> () && game.controls.selectAndDrag.GetSelectedAsset ()) {
						activeRotationHandler = rotationHandler;

						isGroundSelected = false;

						if (!game.controls.selectAndDrag.GetSelectedAsset ()) {
							game.controls.selectAndDrag.SetTransformationMode (true);
							Vector3[] positions = GetColliderVertexPositions (game.controls.selectAndDrag.GetSelectedAsset ());
							rotationHandler.transform.position = positions [0];
							rotationHandler.transform.rotation = game.controls.selectAndDrag.GetSelectedAsset ().transform.rotation;
						}
					}
				}
			}

			// Releasing clears whichever handle was active and turns transformation mode off
			// again.
			if (isButtonClicked && Input.GetMouseButtonUp (0)) {
				isButtonClicked = false;
				if (activeScaleHandler) {
					activeScaleHandler = null;
					game.controls.selectAndDrag.SetTransformationMode (false);
				}

				if (activeRotationHandler) {
					activeRotationHandler = null;
					game.controls.selectAndDrag.SetTransformationMode (false);
				}
			}


			currentPosition = Input.mousePosition;

			if (game.controls.selectAndDrag.GetSelectedAsset ()) {
				if (activeScaleHandler || activeRotationHandler) {
					currentDistance = Vector2.Distance (Core.GetScreenPosition (game.controls.cameras.editorCamera.mainCamera.GetComponent<Camera> (), game.controls.selectAndDrag.GetSelectedAsset ().transform), Input.mousePosition);
					deltaDistance = currentDistance - lastDistance;
					lastDistance = currentDistance;

					currentDistanceX = Input.mousePosition.x;
					deltaDistanceX = currentDistanceX - lastDistanceX;
					// lastDistanceX is also seeded on press, so the first active frame's delta is
					// measured from the press point.
					lastDistanceX = currentDistanceX;

					deltaAngle = -deltaDistanceX;
					// Example: moving the cursor 40 px farther from the asset's screen position
					// gives scaleDelta 1.0, and moving it 10 px right gives deltaAngle -10.
					scaleDelta = 0.025f * deltaDistance;
				}
			}

			lastPosition = currentPosition;
		}
	}

	public void Toggle (bool toggle = true) {
		// Turning the gizmo off also drops any active handle, so a hidden gizmo cannot continue a
		// drag.
		if (!toggle) {
			activeScaleHandler = null;
			activeRotationHandler = null;
			game.controls.selectAndDrag.SetTransformationMode (false);
		}
		this.gameObject.SetActive (toggle);
	}

	void Update () {
		// Exceptions from a frame's update are caught, and a message is logged only when game or
		// its gui is missing, as happens before Initialization.
		try {
			if(game.gui.guiState == GuiState.editor) {
                UpdateScaling();
            }
		} catch {
			if(game == null) {
				Debug.LogError("Game is undefined.");
			} else if(game.gui == null) {
				Debug.LogError("Game.GUI is undefined.");
			}
		}
	}

	/// <summary>
	/// Holds an asset reference of its own; the scaling logic above reads the selection from
	/// selectAndDrag instead.
	/// </summary>
	public void SetSelectedAsset (X_Asset asset) {
		this.asset = asset;
	}

	public X_Asset GetSelectedAsset () {
		return this.asset;
	}

	Vector3[] GetColliderVertexPositions(X_Asset asset) {
		// The matrix is captured while the real rotation is still set, so the corners follow that
		// rotation; the bounds are read after the reset, so they give the unrotated size.
		var m = asset.transform.localToWorldMatrix;
		var q = asset.transform.rotation;
		asset.transform.rotation = Quaternion.identity;
		Vector3 extents = asset._collider.bounds.extents;

		// Converts the extents to local units and enlarges them by 1/0.95: an extent of 1.9 at
		// scale 2 becomes 1.0 locally, which the matrix maps back to 2.0, about 5% wider than the
		// collider.
		extents.x /= asset.transform.localScale.x * 0.95f;
		extents.y /= asset.transform.localScale.y * 0.95f;
		extents.z /= asset.transform.localScale.z * 0.95f;

		Vector3[] v3Verts = new Vector3[]{
			asset.transform.InverseTransformPoint(asset.transform.position) + m.MultiplyPoint3x4(new Vector3(extents.x, extents.y * 2.0f, extents.z)), //0 Top
			asset.transform.InverseTransformPoint(asset.transform.position) + m.MultiplyPoint3x4(new Vector3(-extents.x, extents.y * 2.0f, extents.z)),//1
			asset.transform.InverseTransformPoint(asset.transform.position) + m.MultiplyPoint3x4(new Vector3(-extents.x, extents.y * 2.0f, -extents.z)),//2
			asset.transform.InverseTransformPoint(asset.transform.position) + m.MultiplyPoint3x4(new Vector3(extents.x, extents.y * 2.0f, -extents.z)),  //3
			asset.transform.InverseTransformPoint(asset.transform.position) + m.MultiplyPoint3x4(new Vector3(extents.x, 0.0f, extents.z)), //4 Bottom
			asset.transform.InverseTransformPoint(asset.transform.position) + m.MultiplyPoint3x4(new Vector3(-extents.x, 0.0f, extents.z)),//5
			asset.transform.InverseTransformPoint(asset.transform.position) + m.MultiplyPoint3x4(new Vector3(-extents.x, 0.0f, -extents.z)),//6
			asset.transform.InverseTransformPoint(asset.transform.position) + m.MultiplyPoint3x4(new Vector3(extents.x, 0.0f, -extents.z)),  //7
		};

		// Restores the rotation within the same call, so the temporary identity rotation is never
		// rendered.
		asset.transform.rotation = q;
		return v3Verts;
	}
}
