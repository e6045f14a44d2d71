/*
 * Joystick control for the birdview camera: StartControls hands the control to the birdview player
 * camera, and each play frame runs attack input, then maps stick x and y onto world x and z and
 * feeds them to ccMovement. Jump and OnGrounded adjust jump and friction on the same asset.
 */
using UnityEngine;

public class X_Controls_Joystick_Birdview : X_Controls_Joystick
{
	
	public override void Initialization(Game game, X_Asset asset) {
		base.Initialization(game, asset);
	}

	public override void StartControls() {
		base.StartControls();

		game.controls.cameras.playerCameraBirdview.StartControls(this);
	}

	public override void StopControls() {
		base.StopControls();
	}

	public override void ControlsPlaymode() {
		ControlsAttacking();
		JoystickControls_Birdview();
	}

	/// <summary> Set joystick controls to birdview camera mode
	/// </summary>
	protected void JoystickControls_Birdview() {
		//Movement direction
		Vector3 moveDirection = new Vector3(controlsInterfaceJoystick.movementDirection.x, 0, controlsInterfaceJoystick.movementDirection.y);
		float movementRelative = controlsInterfaceJoystick.movementValue;
		// Example: stick value 0.5 and movementSpeed 36 give 0.5 * 36 / 180 = 0.1.
		float move = movementRelative * asset.characterAsset.movementSpeed / 180;
		
		//Set player asset movements	
		if(asset == game.assets.currentPlayerAsset && asset.characterAsset.actionState == X_CharacterAsset.ActionState.Attack) { 
			// While attacking, the player stands still; with snapToAttack the zero direction also
			// keeps ccMovement from turning the face.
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

		// The same vector is passed as move and rotation, so the face turns toward world movement
		// direction.
		ccMovement(moveDirection, moveDirection, move * bodyFactor, asset.anatomy.face);
		
		//Optimized movements
		if(asset._animation.animator) {
			asset._animation.animator.SetFloat("Forward", movementRelative);
		}
    }

	public void Jump() {
		asset._animation.PlayAnimation("jump");
		
		//Jump
		foreach(X_Controls_CharacterController controls in asset.GetComponentsInChildren<X_Controls_CharacterController>()) {
			controls.ApplyJump(asset.characterAsset.jumpPower);
		}
	}

	public override void OnGrounded(bool grounded) {		
		//Set friction according to grounded state	
		if (grounded) {
			DefaultFriction();
		} else {
			// In the air friction drops to zero and only X and Z rotation are frozen; on the
			// ground the asset's stored defaults return.
			ZeroFriction();
		}
	}

	private void ZeroFriction() {
		asset._collider.material.dynamicFriction = 0;
		asset._collider.material.staticFriction = 0;
		asset._rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
	}
  
	private void DefaultFriction() {
		asset._collider.material.dynamicFriction = asset.defaultDynamicFriction;
		asset._collider.material.staticFriction = asset.defaultStaticFriction;
		asset._rigidbody.constraints = asset.defaultRigidbodyConstraints;
	}
}
