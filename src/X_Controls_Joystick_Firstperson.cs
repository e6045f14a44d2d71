/*
 * First-person joystick control: StartControls hands the control to the first-person camera and
 * swaps in the first-person model, StopControls swaps the original back. Each play frame runs
 * attack input, pitches the model and yaws the asset by swipe, clamps pitch and moves relative to
 * the asset's facing.
 */
using UnityEngine;

public class X_Controls_Joystick_Firstperson : X_Controls_Joystick
{
	ControlsInterfaceFirstperson controlsInterfaceFirstperson;

	public override void Initialization(Game game, X_Asset asset) {
		base.Initialization(game, asset);
		// Looked up on the joystick interface's GameObject, so both components must sit on it.
		controlsInterfaceFirstperson = controlsInterfaceJoystick.GetComponent<ControlsInterfaceFirstperson>();
	}

	public override void StartControls() {
		base.StartControls();

		game.controls.cameras.playerCameraFirstperson.StartControls(this, 10);
		DisplayAsset(false);	
	}

	public override void StopControls() {
		base.StopControls();

		DisplayAsset(true);
	}

	void DisplayAsset(bool onOff) {
		if(!onOff) {
			asset._animation.SwitchModel(asset._animation.modelFirstperson.gameObject);
		}else {
			asset._animation.SwitchModel(asset._animation.originalModel);
		}
	}

	public override void ControlsPlaymode() {
		ControlsAttacking();
		JoystickControls_Firstperson();
    }

	private void JoystickControls_Firstperson() {
		// Stick axes are negated and turned into world space by the asset's current facing.
		Vector3 moveDirection = asset.transform.TransformDirection(-controlsInterfaceFirstperson.movementDirection.x, 0, -controlsInterfaceFirstperson.movementDirection.y);
		
		//Rotate camera and character
		asset._animation.modelFirstperson.transform.Rotate(controlsInterfaceFirstperson.GetSwipeDirection().y * game.controls.swipeSpeed, 0, 0);
		asset.transform.Rotate(0, controlsInterfaceFirstperson.GetSwipeDirection().x * game.controls.swipeSpeed, 0);
		// eulerAngles.x reads 0 to 360; readings between 50 and 180 are clamped to 50.
		if(asset._animation.modelFirstperson.transform.eulerAngles.x > 50) {
			if(asset._animation.modelFirstperson.transform.eulerAngles.x < 180) {
				asset._animation.modelFirstperson.transform.eulerAngles = new Vector3(50, asset._animation.modelFirstperson.transform.eulerAngles.y, asset._animation.modelFirstperson.transform.eulerAngles.z);
			}
		}
		// Readings between 180 and 310 stand for -180 to -50 and are set to -50, e.g. 300 becomes
		// 310.
		if(asset._animation.modelFirstperson.transform.eulerAngles.x < 310) {
			if(asset._animation.modelFirstperson.transform.eulerAngles.x > 180) {
				asset._animation.modelFirstperson.transform.eulerAngles = new Vector3(-50, asset._animation.modelFirstperson.transform.eulerAngles.y, asset._animation.modelFirstperson.transform.eulerAngles.z);
			}
		}

		//Call move method
		float movementRelative = controlsInterfaceFirstperson.movementValue;
		float move = movementRelative * asset.characterAsset.movementSpeed / 180;
		// Example: move 0.1 sets speed 10.
		asset._animation.modelFirstperson.SetSpeed(move * 100);
		asset._animation.modelFirstperson.SetCurve(controlsInterfaceFirstperson.GetSwipeDirection().x * 5);

		//Asset body type affects speed on character controller
		float bodyFactor = 1;
		if(asset.characterAsset) {
			bodyFactor = asset.characterAsset.speedboost;
		}

		// A zero rotation keeps ccMovement from turning anything; facing comes only from the swipe
		// yaw above.
		ccMovement(moveDirection, Vector3.zero, move * bodyFactor, asset.transform);

		//Optimized movements
		if(asset._animation.animator) {
			asset._animation.animator.SetFloat("Forward", movementRelative);
		}
	}
}
