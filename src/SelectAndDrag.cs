/*
 * Turns mouse or touch input into selecting, clicking, dragging and cloning X_Asset objects, but
 * only while the GUI is in its editor state. Initialization must run before the first Update,
 * because both input paths read the input mode and touch gizmo it caches. A press raycasts assets,
 * records the grabbed asset, grab point and screen point, and starts the long-click and
 * double-click timers. Moving past a DPI-scaled distance makes that asset draggedAsset, and
 * DragPositioning then moves it on every held frame. A release without a drag selects and clicks
 * the asset, and SelectAsset keeps asset flags, gizmos and hooks in step with the selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectAndDrag : MonoBehaviour
{
	/// <summary>
	/// World-space grab point on the asset hit at press time; minus the asset pivot it gives
	/// touchpointToPivotOffset.
	/// </summary>
	private Vector3 touchpointOnAsset;
	/// <summary>
	/// Latest ground-layer hit under the pointer; a frame with no ground hit keeps the previous
	/// value, and DragPositioning builds its target from it.
	/// </summary>
	private Vector3 touchpointOnGround;
	/// <summary>
	/// Screen point at press time, reset to zero after a release; the drag threshold is measured
	/// from it.
	/// </summary>
	private Vector3 touchpointOnScreenDown;
	private Vector3 touchpointOnScreen;

	public bool anySlingShotCharging;

	/// <summary>
	/// Base drag threshold, scaled by screen width over 250 and divided by the DPI ratio: 2 at 1000
	/// px wide with ratio 1 gives 8 px.
	/// </summary>
	private float maxTouchDeltaToSelect = 2.0f;
	private bool dragWithHover = true;

	/// <summary>
	/// Set when a touch frame starts over UI with nothing dragged; the next single-finger release
	/// that passes the long-click check clears it instead of selecting.
	/// </summary>
	private bool touchingOverButton;

	private Game game;

	[HideInInspector]
	public bool isLongClick;
	private bool ableToDoubleClick;
	private bool isDoubleClick;

	private bool copyAlreadySetup;

	public LayerMask groundAndAssets;
	public LayerMask groundOnly;

	public LayerMask assetsAndSlingshot;
	public LayerMask assetsOnly;
	private TalnovoTouchgizmos touchgizmos;
	/// <summary>
	/// Selected asset captured when a two-finger gesture starts on the gizmo zone; cleared when
	/// transformation mode ends.
	/// </summary>
	private X_Asset assetInTransformationMode;

	/// <summary>
	/// Triggered by SelectAsset with the newly selected asset as the only argument; onDragAsset is
	/// triggered by StartDragging with no arguments.
	/// </summary>
	[HideInInspector]
	public List<ActionHook> onSelectAsset = new List<ActionHook>();
	[HideInInspector]
	public List<ActionHook> onDragAsset = new List<ActionHook>();
	[HideInInspector]
	public List<ActionHook> onRotateAsset = new List<ActionHook>();
	[HideInInspector]
	public List<ActionHook> onScaleAsset = new List<ActionHook>();
	[HideInInspector]
	public List<ActionHook> onElevateAsset = new List<ActionHook>();


	/// <summary>
	/// World y of the grab point at press time; DragPositioning lifts the ground point by this
	/// height along the view ray.
	/// </summary>
	public float touchpointOnAssetGroundHeight{ get; set; }
	public Vector3 touchpointToPivotOffset{ get; set; }
	public X_Asset touchedAsset{ get; set; }
	public X_Asset draggedAsset{ get; set; }
	public X_Asset lastDraggedAsset{ get; set; }
	private X_Asset selectedAsset{ get; set; }
	public bool transformationMode{ get; set; }
	private bool useMouse{ get; set; }
	public bool inKeyboardNavigationMode{ get; set; }

	private Vector3 oldTowards = Vector3.zero;
	private bool touchInGizmoBounds;

	private bool mouseButtonIsUp = true;


	/// <summary>
	/// The mouse flag is read only here, so a later change to game.controls.useMouse does not
	/// switch this component's input path.
	/// </summary>
	public void Initialization(Game game)
	{
		this.game = game;
		useMouse = game.controls.useMouse;
		touchgizmos = game.gui.GetGuiEditor().editorButtons.touchgizmos;
	}


	/// <summary>
	/// Shortcuts work only in the "TalnovoCreator" scene. Because of the else-if chain, at most
	/// one fires per frame, with c checked before v and v before x.
	/// </summary>
	void Update()
	{
		if (useMouse)
		{
			DragAndDropMouse();
			// Massproduction Controls
			if (SceneManager.GetActiveScene().name == "TalnovoCreator") {
				if (Input.GetKeyDown("c")) {   
					OnCreatorClone();
				} else if (Input.GetKeyDown("v")) {   
					OnCreatorRandomize();
				} else if (Input.GetKeyDown("x")) {   
					OnCreatorDelete();
				}
			}
		}
		else
		{
			DragAndDropTouch();
		}
	}



	public void SelectAssetAfterInstantiation(X_Asset asset)
	{
		StartCoroutine(SelectAssetAfterInstantiationDelay(asset));
	}

	IEnumerator SelectAssetAfterInstantiationDelay(X_Asset asset)
	{
		// yield return 0 resumes on the next frame, so the asset is selected one frame after the
		// call.
		yield return 0;
		SelectAsset(asset);
	}



	public X_Asset GetSelectedAsset()
	{
		return selectedAsset;
	}

	public void SetSelectedAsset(X_Asset selectedAsset)
	{
		this.selectedAsset = selectedAsset;
	}

	/// <summary>
	/// A null or non-selectable asset clears the selection. Hooks fire only for a successful
	/// selection, never on a clear. Re-selecting the current asset with the mouse in "Talnovo"
	/// advances the gizmo and still fires the hooks again.
	/// </summary>
	public void SelectAsset(X_Asset asset)
	{
		if (asset != null && asset.selectable)
		{
			// Re-selecting the same asset skips SetSelected(false) and falls through to
			// SetSelected(true) again.
			if (selectedAsset == asset)
			{
				if (useMouse)
				{
					if (SceneManager.GetActiveScene().name == "Talnovo")
					{
						game.gui.GetGuiEditor().editorButtons.gizmos.NextGizmo();
					}
				}
			}
			else if (selectedAsset)
			{
				selectedAsset.SetSelected(false);
			}
			asset.SetSelected(true);
			selectedAsset = asset;
			// Gizmo updates happen only in the Talnovo scene; elsewhere only the flags, the field
			// and the hooks change.
			if (SceneManager.GetActiveScene().name == "Talnovo")
			{
				if (useMouse)
				{
					game.gui.GetGuiEditor().editorButtons.gizmos.SwitchOnOff(true, selectedAsset);
				}
				game.gui.GetGuiEditor().editorButtons.touchgizmos.OnAssetSelected(selectedAsset);
			}
			Core.TriggerHooks(onSelectAsset, new object[] { asset });
		}
		else
		{
			if (selectedAsset) selectedAsset.SetSelected(false);
			selectedAsset = null;
			if (SceneManager.GetActiveScene().name == "Talnovo")
			{
				if (useMouse)
				{
					game.gui.GetGuiEditor().editorButtons.gizmos.SwitchOnOff(false, null);
				}
				game.gui.GetGuiEditor().editorButtons.touchgizmos.OnAssetSelected(null);
			}
		}
	}




	public void DragAndDropTouch()
	{
		// Outside the editor GUI state no touch is processed, so press and drag state stay as they
		// were.
		if(game.gui.guiState != GuiState.editor)
		{
			return;
		}


		// Any finger over UI while nothing is dragged ends this frame early, before the gizmo,
		// selection and release handling below.
		foreach (Touch touch in Input.touches)
		{
			if (draggedAsset == null && game.eventSystem.IsPointerOverGameObject(touch.fingerId))
			{
				touchingOverButton = true;
				return;
			}
		}




		if (Input.touchCount > 0)
		{
			// Only fingers in their Began phase are tested: a new touch strictly inside the gizmo
			// rectangle sets touchInGizmoBounds, which this path clears only when no fingers
			// remain.
			foreach (Touch touch in Input.touches)
			{
				if(touch.phase == TouchPhase.Began)
				{
					if(touch.position.x > touchgizmos.assetUpperLeftBound.x)
					{
						if(touch.position.x < touchgizmos.assetLowerRightBound.x)
						{
							if(touch.position.y > touchgizmos.assetLowerRightBound.y)
							{
								if(touch.position.y < touchgizmos.assetUpperLeftBound.y)
								{
									touchInGizmoBounds = true;
								}
							}
						}
					}
				}
			}
			touchgizmos.TouchInGizmoBounds(touchInGizmoBounds);
			// if second touch - activate transformation mode
			if(Input.touchCount == 2)
			{
				// A second finger that begins this frame enters transformation mode only if an
				// asset is selected and a touch landed in its gizmo rectangle; any frame with
				// fewer than two touches leaves it again.
				if(Input.touches[1].phase == TouchPhase.Began)
				{
					if(selectedAsset != null && touchInGizmoBounds == true)
					{
						assetInTransformationMode = selectedAsset;
						SetTransformationMode(true);
					}
				}
			}
		}
		else
		{
			touchInGizmoBounds = false;
			touchgizmos.TouchInGizmoBounds(false);
		}

		if(Input.touchCount < 2)
		{
			SetTransformationMode(false);
		}






		// normal interaction mode
		if (Input.touchCount > 0)
		{
			// Only the first touch's phase drives picking, dragging and release.
			TouchPhase touchPhase = Input.touches[0].phase;

			if(Input.touchCount == 1)
			{
				if (touchPhase == TouchPhase.Began || touchPhase == TouchPhase.Moved || touchPhase == TouchPhase.Stationary)
				{
					// Ground Bounds check
					Ray ray = Camera.main.ScreenPointToRay(Input.touches[0].position + new Vector2(0, 0*Screen.height/15));
					RaycastHit hit;
					if (Physics.Raycast(ray, out hit, 20000, groundOnly))
					{
						Debug.DrawLine(Camera.main.transform.position, hit.point, Color.red);
						touchpointOnGround = hit.point;
					}

					if(touchedAsset)
					{
						touchpointOnScreen = Input.touches[0].position;
						// With a 1000 px wide screen and DPI ratio 1, the finger must move more
						// than 8 px from the press point before a drag starts.
						if (Vector3.Distance(touchpointOnScreen, touchpointOnScreenDown) > maxTouchDeltaToSelect * Screen.width / 250.0f / game.GetRatioToReferenceDPI() && draggedAsset == null)
						{
							// The draggedAsset == null check makes StartDragging run once per
							// drag, not on every later frame.
							draggedAsset = touchedAsset;
							StartDragging();
							StopLongClick();
						}
					}
				}

				if (touchPhase == TouchPhase.Began)
				{
					// Mouse Bounds Check
					Ray ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
					RaycastHit hit;
					if (Physics.Raycast(ray, out hit, 20000, assetsOnly))
					{
						touchedAsset = hit.transform.gameObject.GetComponent<X_Asset>();
						touchpointOnAsset = hit.point;
						touchpointOnAssetGroundHeight = hit.point.y;
						// DragPositioning subtracts this offset so the same spot on the asset
						// stays under the finger.
						touchpointToPivotOffset = touchpointOnAsset - touchedAsset.transform.position;
						touchpointOnScreenDown = Input.mousePosition;
						StartLongClick();
						StartClick();
					}
					else
					{
						touchedAsset = null;
					}
				}

				// On release the long-click timer stops first, a pending double click is cleared,
				// and a completed long press then ends handling before any selection.
				if (touchPhase == TouchPhase.Ended)
				{
					StopLongClick();
					if(isDoubleClick)
					{
						ResetDoubleClick();
					}
					if(isLongClick) return;
					if(!touchingOverButton)
					{
						// A release without a drag is a tap: on empty space touchedAsset is null
						// and SelectAsset clears the selection, otherwise the asset is selected
						// and clicked. A touch drag ends only when all fingers lift.
						if (draggedAsset == null)
						{
							SelectAsset(touchedAsset);
							if(touchedAsset)
							{
								touchedAsset.OnClick();
							}
						}
						if(touchedAsset)
						{
							touchedAsset = null;
						}

						touchpointOnScreenDown = Vector3.zero;
					}
					else
					{
						touchingOverButton = false;
					}
				}
			}

			// Dragging continues with one or two fingers down; DragPositioning returns at once
			// when nothing is dragged.
			if(Input.touchCount == 1 || Input.touchCount == 2)
			{
				DragPositioning(draggedAsset);
			}
		}

		// With all fingers lifted the press state resets, and StopDragging runs before
		// draggedAsset is cleared because it reads that field.
		if (Input.touchCount == 0)
		{
			touchedAsset = null;

			touchpointOnScreenDown = Vector3.zero;

			if (draggedAsset != null)
			{
				StopDragging();
				draggedAsset = null;
			}
		}
	}






	public void DragAndDropMouse()
	{
		if(game.gui.guiState != GuiState.editor)
		{
			return;
		}


		// With the pointer over UI and nothing dragged the whole frame is skipped, including a
		// button release there.
		if (draggedAsset == null && game.eventSystem.IsPointerOverGameObject())
		{
			return;
		}

		if (inKeyboardNavigationMode)
		{
			return;
		}

		// Gizmo-rectangle test on press; the flag is cleared on any frame the button is not held.
		if(Input.GetMouseButtonDown(0))
        {
            
            if(Input.mousePosition.x > touchgizmos.assetUpperLeftBound.x)
			{
				if(Input.mousePosition.x < touchgizmos.assetLowerRightBound.x)
				{
					if(Input.mousePosition.y > touchgizmos.assetLowerRightBound.y)
					{
						if(Input.mousePosition.y < touchgizmos.assetUpperLeftBound.y)
						{
							touchInGizmoBounds = true;
						}
					}
				}
			}
			touchgizmos.TouchInGizmoBounds(touchInGizmoBounds);
        }

		if(!Input.GetMouseButton(0))
		{
			touchInGizmoBounds = false;
			touchgizmos.TouchInGizmoBounds(false);
		}




		// normal interaction mode
		if (Input.GetMouseButton(0))
		{
			// Ground Bounds check
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 20000, groundOnly))
			{
				Debug.DrawLine(Camera.main.transform.position, hit.point, Color.red);
				touchpointOnGround = hit.point;
			}

			// This held block runs before the press block below, so an asset picked on the press
			// frame is first tested for dragging on the next frame.
			if(touchedAsset)
			{
				touchpointOnScreen = Input.mousePosition;
				if (Vector3.Distance(touchpointOnScreen, touchpointOnScreenDown) > maxTouchDeltaToSelect * Screen.width / 250.0f / game.GetRatioToReferenceDPI() && draggedAsset == null)
				{
					draggedAsset = touchedAsset;
					StartDragging();
					StopLongClick();
				}
			}


			DragPositioning(draggedAsset);
		}

		if (Input.GetMouseButtonDown(0))
		{
			// Mouse Bounds Check
			mouseButtonIsUp = false;

			// Picking uses the editor camera's ray, while the ground ray above uses Camera.main.
			Ray ray = game.controls.cameras.editorCamera.mainCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 20000, assetsOnly))
			{
				touchedAsset = hit.transform.gameObject.GetComponent<X_Asset>();
				touchpointOnAsset = hit.point;
				touchpointOnAssetGroundHeight = hit.point.y;
				touchpointToPivotOffset = touchpointOnAsset - touchedAsset.transform.position;
				touchpointOnScreenDown = Input.mousePosition;
				// Each new mouse press starts as a short press.
				isLongClick = false;
				StartLongClick();
				StartClick();
			}
			else
			{
				
				touchedAsset = null;
			}
		}

		// Unlike the touch path, a mouse release ends the drag itself, and a dragged asset is not
		// selected or clicked again here, because StartDragging already selected it if it was
		// draggable.
		if (Input.GetMouseButtonUp(0))
		{
			mouseButtonIsUp = true;
			StopLongClick();
			if(isDoubleClick)
			{
				ResetDoubleClick();
			}
			if(isLongClick) return;
			if (draggedAsset == null)
			{
				SelectAsset(touchedAsset);
				if(touchedAsset)
				{
					touchedAsset.OnClick();
				}
			}
			else
			{
				StopDragging();
				draggedAsset = null;
			}
			if(touchedAsset)
			{
				touchedAsset = null;
			}

			touchpointOnScreenDown = Vector3.zero;
		}
	}


	void DragPositioning(X_Asset draggedAsset)
	{
		
		// Missing or non-draggable assets are ignored, so callers may pass a null draggedAsset
		// every frame.
		if (!draggedAsset || !draggedAsset.draggable)
		{
			return;
		}


		float height = 0;
		height = draggedAsset.FindHoverDragHeight();
		// Vertical step is hover height minus current y, so y aims at the hover height rather than
		// at the grid position.
		height -= draggedAsset.transform.position.y;


		Vector3 groundCameraVector = Camera.main.transform.position - touchpointOnGround;
        // Scales the ground-to-camera vector by grab height over editor-camera height: with camera
        // height 20 and grab height 2 the point moves a tenth of the way toward the camera. For
        // ground at y 0 and that camera as Camera.main, this lands at y 2 on the same view ray.
        Vector3 offsetPoint = touchpointOnGround + (groundCameraVector / game.controls.cameras.editorCamera.mainCamera.transform.position.y) * touchpointOnAssetGroundHeight;
        Vector3 newPosition = game.controls.grid.GridPosition(offsetPoint - touchpointToPivotOffset);
		Vector3 towards = newPosition - draggedAsset.transform.position;
		towards = new Vector3(towards.x, height, towards.z);
		// DragTowards receives a relative step from the current position, not a target position.
		draggedAsset.DragTowards(towards);
	}
    


	/// <summary>
	/// draggedAsset must be set before the call, since its draggable flag is read. Gizmo flag, GUI,
	/// lastDraggedAsset and grid start change even for a non-draggable asset, which then returns
	/// before selection, hooks and saving.
	/// </summary>
	public void StartDragging(bool startedFromInventory = false)
	{
		touchInGizmoBounds = true;
		touchgizmos.TouchInGizmoBounds(true);
		game.gui.StartDragging();
		lastDraggedAsset = draggedAsset;
		game.controls.grid.StartDrag();
		if (!draggedAsset.draggable) return;
		draggedAsset.StartDragging();
		SelectAsset(draggedAsset);

		Core.TriggerHooks(onDragAsset, new object[] { });

		// Inventory drags skip saving; other drags take a snapshot and store it through a
		// coroutine hosted by PersistentSceneData when that instance exists.
		if (startedFromInventory) return;
		game.saveGameController.CreateSnapshot(false);
		if(PersistentSceneData.persistentSceneData != null) PersistentSceneData.persistentSceneData.StartCoroutine(game.saveGameController.StoreSaveGame(game.saveGameController.GetLastSnapshot(), false));
	}

	/// <summary>
	/// Needs a non-null draggedAsset; every caller clears draggedAsset right after.
	/// </summary>
	void StopDragging()
	{
		game.controls.grid.StopDrag();
		draggedAsset.StopDragging();
		game.gui.StopDragging();
	}







	/// <summary>
	/// Restarts the 0.75 s timer; Unity stops a coroutine by name only if it was started by name,
	/// so both calls use the string form.
	/// </summary>
	public SelectAndDrag StartLongClick()
	{
		StopCoroutine("LongClickRoutine");
		StartCoroutine("LongClickRoutine");
		return this;
	}

	public SelectAndDrag StopLongClick()
	{
		StopCoroutine("LongClickRoutine");
		return this;
	}

	public SelectAndDrag ResetLongClick()
	{
		isLongClick = false;
		return this;
	}

	/// <summary>
	/// Sums frame times, so it finishes on the first frame at which 0.75 s has built up, then sets
	/// isLongClick and calls OnLongClick.
	/// </summary>
	IEnumerator LongClickRoutine()
	{
		float counter = 0;
		while (counter < 0.75f)
		{
			counter += Time.deltaTime;
			yield return null;
		}
		counter = 0;
		isLongClick = true;
		OnLongClick();
	}

	void OnLongClick()
	{
		ResetLongClick();
		if (selectedAsset == null || touchedAsset != selectedAsset) return;
	}



	/// <summary>
	/// The first press opens a 0.2 s window, and a press inside it becomes a double click: presses
	/// at 0 s and 0.15 s give a double click, while a press at 0.3 s opens a new window.
	/// </summary>
	void StartClick()
	{
		ResetSetupCopy();
		if(!ableToDoubleClick)
		{
			StopCoroutine("ClickRoutine");
			StartCoroutine("ClickRoutine");
		}
		else
		{
			ResetDoubleClick();
			OnDoubleClick();
		}
	}

	IEnumerator ClickRoutine()
	{
		float counter = 0;
		ableToDoubleClick = true;
		while (counter < 0.2f)
		{
			counter += Time.deltaTime;
			yield return null;
		}
		ableToDoubleClick = false;
	}

	/// <summary>
	/// isDoubleClick stays set until the next release calls ResetDoubleClick; the clone comes from
	/// the selected asset, not from the asset under the pointer.
	/// </summary>
	void OnDoubleClick()
	{
		isDoubleClick = true;
		if (selectedAsset == null) return;


		selectedAsset.Clone();
		game.gui.communityOverlay.NotifyAssetAdded();
	}

	void OnCreatorDelete()
	{
		if(selectedAsset == null) return;
		selectedAsset.Kill();
	}
	/// <summary>
	/// Clones, then moves the selected asset: to the ground point under the mouse at y 0 when the
	/// ray hits, ending any drag, otherwise only to its hover height at the same x and z.
	/// </summary>
	void OnCreatorClone()
	{
		if(selectedAsset == null) return;
		selectedAsset.Clone();

		Ray ray = game.controls.cameras.activeCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 20000, groundOnly))
		{
			selectedAsset.transform.position = new Vector3(hit.point.x, 0, hit.point.z);
			if (draggedAsset != null)
			{
				StopDragging();
				draggedAsset = null;
			}
		}else
        {
            selectedAsset.transform.position = new Vector3(selectedAsset.transform.position.x, selectedAsset.heightLine.FindHoverDragHeight(), selectedAsset.transform.position.z);
        }


	}
	void OnCreatorRandomize()
	{

	}


	void ResetDoubleClick()
	{
		ableToDoubleClick = false;
		isDoubleClick = false;
	}

	void ResetSetupCopy()
	{
		copyAlreadySetup = false;
	}

	void SetupCopy()
	{
		ResetDoubleClick();
		copyAlreadySetup = true;
	}


	/// <summary>
	/// Acts only on a change of state; switching off also clears the captured transformation asset.
	/// </summary>
	public void SetTransformationMode(bool onOff)
	{
		if(transformationMode == false && onOff == true)
		{
			transformationMode = true;
		}
		if(transformationMode == true && onOff == false)
		{
			transformationMode = false;
			if(assetInTransformationMode)
			{
				assetInTransformationMode = null;
			}
		}
	}
}
