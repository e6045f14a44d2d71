/*
 * Flies a chopper asset from a chopper controls interface. Initialization finds the asset's
 * X_Chopper and the interface's ControlsInterfaceChopper. Each play frame, holding button 1 lifts
 * the asset, stick input moves it sideways, and rotation eases toward heading and tilt targets,
 * all scaled by engine speed over maximum.
 */
using UnityEngine;

public class X_Controls_Chopper : X_Controls
{
	private X_Chopper chopper;
	private ControlsInterfaceChopper controlsInterfaceChopper;
	private Quaternion targetRotation;
	private Quaternion tiltRotation;

	public override void Initialization(Game game, X_Asset asset) {
		base.Initialization(game, asset);

		chopper = asset.GetComponent<X_Chopper>();
		// controlsInterface is only set by the base when a prefab is assigned.
		controlsInterfaceChopper = controlsInterface.GetComponent<ControlsInterfaceChopper>();
	}

	public override void StartControls() {
		base.StartControls();

		game.controls.cameras.playerCameraChopper.StartControls(this);
	}

	public override void StopControls() {
		base.StopControls();
	}

	public override bool CheckControls() {
		return base.CheckControls() && chopper;
	}

	public override void ControlsPlaymode() {
		JoystickControls_Chopper();
	}

	void JoystickControls_Chopper() {
		//Controls to fly up
		if (controlsInterfaceChopper.button1Down) {
			asset.transform.position += new Vector3(0, .02f, 0);
			asset._rigidbody.isKinematic = true;
			chopper.EngineAccelerate();
		} else {
			chopper.EngineSlow();
			asset._rigidbody.isKinematic = false;
			// Pushes up with gravity times weight over 1.5; e.g. gravity -9.81 and weight 3 give
			// an upward force of 19.62.
			asset._rigidbody.AddForce(Physics.gravity * asset.weight * -1 / 1.5f);
		}

		//Controls to fly forward
		if (controlsInterfaceChopper.movementValue > 0.1f) {
			targetRotation = Quaternion.LookRotation(new Vector3(controlsInterfaceChopper.movementDirection.x, 0, controlsInterfaceChopper.movementDirection.y));
			tiltRotation = Quaternion.LookRotation(new Vector3(controlsInterfaceChopper.movementDirection.x * 10, -2, controlsInterfaceChopper.movementDirection.y * 10));
			// Example: stick x 1 at half engine speed moves 1 / 20 * 0.5 = 0.025 units per frame.
			asset.transform.position += new Vector3(controlsInterfaceChopper.movementDirection.x / 20f * chopper.engineSpeed / chopper.engineMaxSpeed, 0, controlsInterfaceChopper.movementDirection.y / 20f * chopper.engineSpeed / chopper.engineMaxSpeed);
		} else {
			// With no stick input the tilt target keeps current yaw but levels pitch and roll.
			tiltRotation = Quaternion.Euler(0, chopper.transform.eulerAngles.y, 0);
		}

		//Set asset rotation
		asset.transform.rotation = Quaternion.Lerp(asset.transform.rotation, targetRotation, 0.1f * Time.deltaTime * chopper.engineSpeed / chopper.engineMaxSpeed);
		// At zero engine speed neither lerp changes rotation; the heading lerp runs ten times
		// slower than the tilt lerp.
		asset.transform.rotation = Quaternion.Lerp(asset.transform.rotation, tiltRotation, 1 * Time.deltaTime * chopper.engineSpeed / chopper.engineMaxSpeed);
	}
}
