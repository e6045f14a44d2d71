/*
 * Applies scale and rotate input to the selected asset while it is in transformation mode. The
 * scale effect grows with the camera's distance from the asset, relative to a distance captured at
 * initialization.
 */
using UnityEngine;

public class AssetTouchController : MonoBehaviour {
	
	private Game game;
	public Transform cameraWorldContainer;
	public Transform mainCamera;
	[HideInInspector]
	public float scaleValue = 0f;
	private float scaleValueSmoothed;
	[HideInInspector]
	public float rotateValue = 0f;
	
	public float zoomSensitivity = 1.0f;
	public float zoomDamping = 15.0f;
	public float rotateDamping = 15.0f;
	private Quaternion rotationSmoothed = Quaternion.identity;
	
	public float referenceDistance = 40;
	
	
	public void Initialization(Game game) {
		this.game = game;
		// Initialization must run before Update. It replaces the inspector default with the
		// starting camera-to-container distance, which becomes a multiplier of 1.
		referenceDistance = Vector3.Distance(mainCamera.position, cameraWorldContainer.position);
	}
	
	void Update () {
		if (game.gui.guiSubState != GuiSubState.editorActive && game.gui.guiSubState != GuiSubState.editorPlay && game.gui.guiSubState != GuiSubState.playPlay) { //don't control during animation
			return;
		}
		
		X_Asset asset = game.controls.selectAndDrag.GetSelectedAsset();
		if (asset == null || !(game.controls.selectAndDrag.transformationMode) || game == null) { return; }
		
		float camToViewDistance = Vector3.Distance(mainCamera.position, asset.transform.position);
		// Example: an asset 80 units away with a reference of 40 gives 2, so the same input scales
		// twice as much; the clamp keeps the multiplier within 0.0001–4.
		float distanceMultiplier = camToViewDistance / referenceDistance;
		float distanceMultiplierClamped = Mathf.Clamp(distanceMultiplier, 0.0001f, 4.0f);
		
		scaleValueSmoothed = Mathf.Lerp(scaleValueSmoothed, scaleValue * zoomSensitivity * distanceMultiplierClamped, zoomDamping * Time.smoothDeltaTime);
		asset.ScaleRelatively(scaleValueSmoothed);
		
		// Rotation is applied directly and negated, with no smoothing, unlike scale.
		asset.RotateRelatively(-rotateValue);
		
		
		// Inputs are consumed once per frame; after they reset, the smoothed scale keeps easing
		// toward zero through the Lerp.
		scaleValue = 0f;
		rotateValue = 0f;
	}
}
