/*
 * Drives the editor camera rig from touch or mouse input. Panning translates the world container,
 * zooming moves the camera along its local z within set limits, and rotation spins the container
 * about its y axis. Update picks the touch or mouse path from a flag read at initialization, and
 * it does nothing outside the three interactive GUI substates or while an asset is being
 * transformed. All motion is scaled by the distance from the camera to where its forward ray hits,
 * relative to the starting distance. Touch deltas arrive through the public move, zoom and rotate
 * fields, which are zeroed after each frame.
 */
using UnityEngine;

public class CameraTouchController : MonoBehaviour {
	Game game;
	public Transform cameraWorldContainer;
	public Transform mainEditorCamera;
	public Transform mainCamera;
	[HideInInspector]
	public float zoomValue = 0f;
	float zoomValueSmoothed;
	[HideInInspector]
	public float rotateValue = 0f;
	
	/// <summary>
	/// Copied once in Initialization, so later changes to the mouse/touch switch are not picked up.
	/// </summary>
	bool useMouse;
	
	public float moveSensitivity = 1.0f;
	public float moveDamping = 15.0f;
	public float zoomSensitivity = 1.0f;
	public float zoomDamping = 15.0f;
	public float zoomCloseLimit = 2.0f;
	public float zoomFarLimit = 300.0f;
	public float rotateDamping = 15.0f;
	
	[HideInInspector]
	public Vector3 moveValue = Vector3.zero;
	public Vector3 mouseMove = Vector3.zero;
	
	Vector3 moveValueSmoothed = Vector3.zero;
	Quaternion rotationSmoothed = Quaternion.identity;
	
	float normalizedScreen = 1f;
	float mouseMoveMultiplier = 20f;
	float mouseZoomMultiplier = 0.1f;
	float mouseRotateMultiplier =5f;
	
	Vector3 hitPoint = Vector3.zero;
	public float referenceDistance = 40;
	
	/// <summary>
	/// Starts true and is set false when a press begins over a UI element, so mouse panning ignores
	/// drags that started on the interface.
	/// </summary>
	bool pointerStartedOverGround = true;
	
	
	public void Initialization(Game game) {
		this.game = game;
		referenceDistance = Vector3.Distance(mainCamera.position, cameraWorldContainer.position);
		
		useMouse = game.switchMouseTouch.useMouse;
	}

	// Update is called once per frame
	void Update () {
		if (game.gui.guiSubState != GuiSubState.editorActive && game.gui.guiSubState != GuiSubState.editorPlay && game.gui.guiSubState != GuiSubState.playPlay) { //don't control during animation
			return;
		}
		if (game.controls.selectAndDrag.transformationMode || game == null) { return; }
		
		if (useMouse) {
			CameraControlsMouse();
		} else {
			CameraControlsTouch();
		}
		
	}
	
	void CameraControlsTouch() {
		if (Input.touchCount > 0) {
			if (Input.GetTouch(0).phase == TouchPhase.Began) {
				// Only the first touch is checked against the UI.
				if (game.eventSystem.IsPointerOverGameObject (Input.GetTouch (0).fingerId)) {
					this.pointerStartedOverGround = false;
				}
			}
			
			if (Input.GetTouch(0).phase == TouchPhase.Canceled) {
				this.pointerStartedOverGround = true;
			}
		}
		
		float camToViewDistance = Vector3.Distance(this.mainCamera.position, GetCameraHitPoint());
		float distanceMultiplier = camToViewDistance / referenceDistance;
		// Example: a hit point 120 units away with a reference of 40 gives 3, the upper clamp; 0.8
		// units away gives the lower clamp of 0.02.
		float distanceMultiplierClamped = Mathf.Clamp(distanceMultiplier, 0.02f, 3.0f);
		
		
		//move
		this.moveValueSmoothed = Vector3.Lerp(moveValueSmoothed, moveValue * moveSensitivity*distanceMultiplierClamped, moveDamping * Time.smoothDeltaTime);
		// Screen x/y map to container x/z, and the sign is negated so the view moves opposite to
		// the drag.
		cameraWorldContainer.Translate(-moveValueSmoothed.x, 0, -moveValueSmoothed.y, Space.Self);
		
		//zoom
		zoomValueSmoothed = Mathf.Lerp(zoomValueSmoothed, zoomValue * zoomSensitivity*distanceMultiplierClamped, zoomDamping *  Time.smoothDeltaTime);
		this.mainCamera.Translate(0, 0, zoomValueSmoothed, Space.Self);
		// Local z stays between -zoomFarLimit and -zoomCloseLimit, -300 to -2 by default, so the
		// camera never reaches or passes the pivot.
		this.mainCamera.localPosition = new Vector3(this.mainCamera.localPosition.x, this.mainCamera.localPosition.y, Mathf.Clamp(mainCamera.localPosition.z, -zoomFarLimit, -zoomCloseLimit));
		
		//rotate
		Quaternion rotationTarget = Quaternion.Euler(0f, rotateValue, 0f);
		rotationSmoothed = Quaternion.Lerp(rotationSmoothed, rotationTarget, rotateDamping * Time.smoothDeltaTime);
		// The smoothed rotation is multiplied in every frame, so turning continues briefly after
		// input stops while the Lerp returns to identity.
		cameraWorldContainer.localRotation *= rotationSmoothed;
		
		if (moveValueSmoothed.magnitude >= 0.05f) {
			// Once panning passes this small threshold, StopSmoothGoTo is called on the editor
			// camera.
			game.controls.cameras.editorCamera.StopSmoothGoTo();
		}
		
		moveValue = Vector3.zero;
		zoomValue = 0f;
		rotateValue = 0f;
		
		// These lines pin the camera's x/y and the editor camera's offset, and leave the container
		// only its yaw, which removes any accumulated pitch or roll.
		mainCamera.localPosition = new Vector3(0, 0, mainCamera.localPosition.z);
		mainEditorCamera.localPosition = Vector3.zero;
		cameraWorldContainer.rotation = Quaternion.Euler(0, cameraWorldContainer.rotation.eulerAngles.y, 0);
	}
	

	
	public void CameraControlsMouse() {
		if (Input.GetMouseButtonDown(0)) {
			if (game.eventSystem.IsPointerOverGameObject ()) {
				this.pointerStartedOverGround = false;
			}
		}
		
		if (!Input.GetMouseButton(0)) {
			this.pointerStartedOverGround = true;
		}
		
		
		float camToViewDistance = Vector3.Distance(this.mainCamera.position, GetCameraHitPoint());
		float distanceMultiplier = camToViewDistance / referenceDistance;
		float distanceMultiplierClamped = Mathf.Clamp(distanceMultiplier, 0.02f, 3.0f);
		
		//on alt: rotate, zoom - rotate around avatar
		if ((Input.GetKey("left alt") && Input.GetMouseButton(0) && game.controls.selectAndDrag.touchedAsset==false) || (Input.GetMouseButton(1))) {
			
			// Alt plus left drag (not on an asset), or right drag, orbits with horizontal mouse
			// motion and zooms with negated vertical motion.
			Quaternion rotationTarget = Quaternion.Euler(0f, Input.GetAxis("Mouse X")*mouseRotateMultiplier, 0f);
			rotationSmoothed = Quaternion.Lerp(rotationSmoothed, rotationTarget, rotateDamping * Time.smoothDeltaTime);
			zoomValueSmoothed = Mathf.Lerp(zoomValueSmoothed, -Input.GetAxis("Mouse Y")*mouseZoomMultiplier*zoomSensitivity*distanceMultiplierClamped, zoomDamping *  Time.smoothDeltaTime);
			this.mainCamera.Translate(0, 0, zoomValueSmoothed, Space.Self);
			this.mainCamera.localPosition = new Vector3(this.mainCamera.localPosition.x, this.mainCamera.localPosition.y, Mathf.Clamp(mainCamera.localPosition.z, -zoomFarLimit, -zoomCloseLimit));
			cameraWorldContainer.localRotation *= rotationSmoothed;
		}
		
		//panning
		if ((Input.GetKey("left ctrl") && Input.GetMouseButton(0)) || (pointerStartedOverGround && !Input.GetKey("left alt") && Input.GetMouseButton(0) && game.controls.selectAndDrag.touchedAsset==false && game.controls.selectAndDrag.anySlingShotCharging==false)) {
			// Ctrl plus left drag always pans. A plain left drag pans only if it began off the UI,
			// not on an asset, and while no slingshot is charging.
			mouseMove = (new Vector3(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"), 0))*mouseMoveMultiplier;
		}
		
		if (Input.GetKey("left ctrl") || Input.GetKey("left alt")) {
			// Marks for the selection code that a navigation modifier key is held.
			game.controls.selectAndDrag.inKeyboardNavigationMode = true;
		} else {
			game.controls.selectAndDrag.inKeyboardNavigationMode = false;
		}
		
		//move
		this.moveValueSmoothed = Vector3.Lerp(moveValueSmoothed, mouseMove * moveSensitivity * distanceMultiplierClamped, moveDamping * Time.smoothDeltaTime);
		cameraWorldContainer.Translate(-moveValueSmoothed.x, 0, -moveValueSmoothed.y, Space.Self);
		
		if (moveValueSmoothed.magnitude >= 0.05f) {
			game.controls.cameras.editorCamera.StopSmoothGoTo();
		}
		
		mouseMove = Vector3.zero;
		zoomValue = 0f;
		rotateValue = 0f;
		
		mainCamera.localPosition = new Vector3(0, 0, mainCamera.localPosition.z);
		mainEditorCamera.localPosition = Vector3.zero;
		cameraWorldContainer.rotation = Quaternion.Euler(0, cameraWorldContainer.rotation.eulerAngles.y, 0);
		
	}
	
	
	Vector3 GetCameraHitPoint() {
		// The ray starts at this component's transform, not at the camera, and follows the
		// camera's forward direction.
		Ray ray = new Ray(this.transform.position, mainCamera.TransformDirection(Vector3.forward)); //for zooming in 45 degrees: calculate shortest distance (this vector rotation)
		RaycastHit hitObject;
		 
		// Falls back to the container position when nothing is hit, so the distance multiplier
		// still has a value.
		hitPoint = cameraWorldContainer.position;
		if (Physics.Raycast(ray, out hitObject, Mathf.Infinity)) {
			hitPoint = hitObject.point;
		}
		return(hitPoint);
	}
	
}
