/*
 * Keeps a marker on the ground under the asset, moved after the frame's movement in LateUpdate,
 * and shows it only in the editor gui state. It is tinted with the asset's main colour.
 */
using UnityEngine;

public class PowerTargetLine : MonoBehaviour {

	Game game;
	X_Asset asset;
	Renderer renderer;
	Vector3 offset;
	float angle;
	int localGlobal;//0 for local, 1 for global

	public void Initialization (Game game, X_Asset asset, Vector3 offset, float angle, int localGlobal) {
		this.game = game;
		this.asset = asset;
		this.offset = offset;
		this.angle = angle;
		this.localGlobal = localGlobal;

		renderer = GetComponentInChildren <Renderer>();
		renderer.material.SetColor("_TintColor", asset.mainColor);
	}
	
	void LateUpdate () {
		Vector3 position = asset.transform.position;
		Quaternion rotation = asset.transform.rotation;

		// Mode 1 rotates the offset by this object's own transform and adds the angle as yaw. Any
		// other value adds the raw offset and fixes the yaw at 180.
		if (localGlobal == 1) {
			position += transform.TransformDirection(offset) ;
			rotation *= Quaternion.Euler(0,angle,0);
		} else {
			position += offset;
			rotation = Quaternion.Euler(0,180,0);
		}


		// Y is forced to 0, so the marker stays on the ground whatever the asset's height.
		transform.position = new Vector3(position.x, 0, position.z);
		transform.rotation = rotation;

		renderer.enabled = game.gui.guiState == GuiState.editor;
	}
}
