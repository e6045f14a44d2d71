/*
 * Third-person joystick control: StartControls hands the control to the third-person camera, and
 * each play frame runs attack input, turns the stick input by the camera's yaw so movement is
 * camera-relative, feeds it to ccMovement with the face following movement, and passes horizontal
 * swipes to the camera. Jump applies jump power to every character controller control on the
 * asset, and OnGrounded switches friction between zero in the air and the asset's defaults on the
 * ground.
 */
using UnityEngine;

public class X_Controls_Joystick_Thirdperson : X_Controls_Joystick
{	
	ControlsInterfaceThirdperson controlsInterfaceThirdperson;
	
	public override void Initialization(Game game, X_Asset asset) {
		base.Initialization(game, asset);

		controlsInterfaceThirdperson = controlsInterfaceJoystick.GetComponent<ControlsInterfaceThirdperson>();
	}

	public override void StartControls() {
		base.StartControls();

		game.controls.cameras.playerCameraThirdperson.StartControls(this);
	}

	public override void StopControls() {
		base.StopControls();
	}

	public override void ControlsPlaymode() {
		ControlsAttacking();
		JoystickControls_ThirdPerson();
    }
	
	/// <summary> Joystick controls for third person camera
	/// </summary>
	protected void JoystickControls_ThirdPerson() {
		//Check movement angle (camera/player rotated angle)
		Vector2 moveDirection2d = controlsInterfaceJoystick.movementDirection;
		// Rotating the stick by -yaw about Z makes it camera-relative; e.g. yaw 90 turns stick up
		// (0, 1) into (1, 0), world +x, where the camera looks.
		float z = game.controls.cameras.activeCamera.transform.localEulerAngles.y;
		moveDirection2d = Quaternion.Euler(0, 0, -z) * moveDirection2d;
	
		//Turn character where to go
		Vector3 moveDirection = new Vector3(moveDirection2d.x, 0, moveDirection2d.y).normalized;
		
		//Movement speed
		float movementRelative = controlsInterfaceJoystick.movementValue;
		// Example: stick value 1 and movementSpeed 90 give 0.5.
		float move = movementRelative * asset.characterAsset.movementSpeed / 180;//180 = radius, Zero -> Infinity (Player stucked...)
		
		//Set player asset movements	
		if(asset == game.assets.currentPlayerAsset && asset.characterAsset.actionState == X_CharacterAsset.ActionState.Attack) { 
			// While the current player attacks it stands still; with snapToAttack the zero
			// direction also stops ccMovement turning the face.
			move = 0;
			movementRelative = 0;
			if(asset.characterAsset.snapToAttack) {
				moveDirection = Vector3.zero;
			}
		}

		//Asset body type affects speed on character controller
		float bodyFactor = 1;
		if(asset.characterAsset) {
			bodyFactor = asset.characterAsset.speedboost;
		}

		// Passing the direction as rotation too makes the face turn toward where the character
		// walks.
		ccMovement(moveDirection, moveDirection, move * bodyFactor, asset.anatomy.face);
		
		//Optimized movements
		if(asset._animation.animator) {
			asset._animation.animator.SetFloat("Forward", movementRelative);
		}
		
		//Control camera		
		if(controlsInterfaceThirdperson.GetSwipeDirection().magnitude > 0) {
			// Only the horizontal swipe reaches the camera, and only when there is any swipe.
			game.controls.cameras.playerCameraThirdperson.NotifySwipe(controlsInterfaceThirdperson.GetSwipeDirection().x);
		}
	}

	/// <summary> Joystick controls for first person camera
	/// </summary>
	void JoystickControls_Firstperson() {
		// Stick axes are negated and turned into world space by the asset's facing, as in
		// first-person control.
		Vector3 moveDirection = asset.transform.TransformDirection(-controlsInterfaceThirdperson.movementDirection.x, 0, -controlsInterfaceThirdperson.movementDirection.y);
		
		//Rotate camera and character
		asset._animation.modelFirstperson.transform.Rotate(controlsInterfaceThirdperson.GetSwipeDirection().y * 3, 0, 0);
		// Swipe is scaled by a fixed 3 here, not by the controls' swipeSpeed.
		asset.transform.Rotate(0, controlsInterfaceThirdperson.GetSwipeDirection().x * 3, 0);
		// Pitch readings between 50 and 180 are clamped to 50.
		if(asset._animation.modelFirstperson.transform.eulerAngles.x > 50) {
			if(asset._animation.modelFirstperson.transform.eulerAngles.x < 180) {
				asset._animation.modelFirstperson.transform.eulerAngles = new Vector3(50, asset._animation.modelFirstperson.transform.eulerAngles.y, asset._animation.modelFirstperson.transform.eulerAngles.z);
			}
		}
		// Readings between 180 and 310 are set to -50, which reads back as 310.
		if(asset._animation.modelFirstperson.transform.eulerAngles.x < 310) {
			if(asset._animation.modelFirstperson.transform.eulerAngles.x > 180) {
				asset._animation.modelFirstperson.transform.eulerAngles = new Vector3(-50, asset._animation.modelFirstperson.transform.eulerAngles.y, asset._animation.modelFirstperson.transform.eulerAngles.z);
			}
		}

		//Call move method
		float movementRelative = controlsInterfaceThirdperson.movementValue;
		float move = movementRelative * asset.characterAsset.movementSpeed / 180;
		asset._animation.modelFirstperson.SetSpeed(move * 100);
		asset._animation.modelFirstperson.SetCurve(controlsInterfaceThirdperson.GetSwipeDirection().x * 5);

		//Asset body type affects speed on character controller
		float bodyFactor = 1;
		if(asset.characterAsset) {
			bodyFactor = asset.characterAsset.speedboost;
		}

		// Zero rotation leaves turning to the swipe yaw above.
		ccMovement(moveDirection, Vector3.zero, move * bodyFactor, asset.transform);

		//Optimized movements
		if(asset._animation.animator) {
			asset._animation.animator.SetFloat("Forward", movementRelative);
		}
	}

	public void Jump() {	
		asset._animation.PlayAnimation("jump");
		
		//Jump
		foreach(X_Controls_CharacterController controls in asset.GetComponentsInChildren<X_Controls_CharacterController>()) {
			// Every character controller control on the asset, this one included, gets the same
			// jump power.
			controls.ApplyJump(asset.characterAsset.jumpPower);
		}
	}

	/// <summary>
	/// Grounded restores the asset's default friction and constraints; airborne removes friction.
	/// </summary>
	public override void OnGrounded(bool grounded) {		
		//Set friction according to grounded state	
		if (grounded) {
			DefaultFriction();
		} else {
			ZeroFriction();
		}
	}

	private void ZeroFriction() {
		asset._collider.material.dynamicFriction = 0;
		asset._collider.material.staticFriction = 0;
		// Only X and Z rotation are frozen while airborne, so the body can still turn about Y.
		asset._rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
	}
  
	private void DefaultFriction() {
		asset._collider.material.dynamicFriction = asset.defaultDynamicFriction;
		asset._collider.material.staticFriction = asset.defaultStaticFriction;
		asset._rigidbody.constraints = asset.defaultRigidbodyConstraints;
	}
}
