/*
 * Each DoPower toggles driving. While driving, the asset moves along its local x at 20 units a
 * second and turns 180° after every 5 seconds of driving.
 */
using UnityEngine;

public class X_Drive : X_Power {
	// Variables
	private float speed = 20.0f;
	private float direction = -1.0f;
	private bool driving;
	private float drivingCounter;
	
	public override void Initialization (Game game, X_Asset asset) {
		base.Initialization (game, asset);
	}
	
	public override void DoPower() {
		driving = !driving;
	}

	public override void Loop() {
		base.Loop();
		if (driving) {
			Drive ();
		}
	}
	
	private void Drive() {
		asset.transform.Translate(speed * direction * Time.deltaTime, 0, 0);
		drivingCounter += Time.deltaTime;
		if (drivingCounter > 5) {
			asset.transform.Rotate(0, 180.0f, 0);
			drivingCounter = 0;
		}
	}
}
