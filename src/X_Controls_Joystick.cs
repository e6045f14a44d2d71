using UnityEngine;
using System.Collections;

/// <summary>
/// Joystick base for characters. It adds attacking and stops touch camera rotation while the
/// joystick is in use.
/// </summary>
public class X_Controls_Joystick : X_Controls_CharacterController
{
	public ControlsInterfaceJoystick controlsInterfaceJoystick { get; set; }

	public override void Initialization(Game game, X_Asset asset) {
		base.Initialization(game, asset);

		// This needs a controls interface prefab, since controlsInterface is used without a null
		// check.
		controlsInterfaceJoystick = controlsInterface.GetComponent<ControlsInterfaceJoystick>();
	}

	public void ResetVelocity() {
		//Rigidbody kinematic velocity is not zero sometimes. Force it to reset so vehicles stops correctly
		asset._rigidbody.velocity = Vector3.zero;
	}

	public override void StartControls() {
		base.StartControls();
	
		//Don't rotate camera if someone is using joystick
		game.controls.talnovoTouchController.cameraTouchController.enabled = false;
	}

	public override void StopControls() {
		base.StopControls();

		//Rotate camera
		game.controls.talnovoTouchController.cameraTouchController.enabled = true;
	
		//Reset move to stop animation
		asset._animation.animator.SetFloat("Forward", 0f);
	}

	public override void ControlsPlaymode() {
		ControlsAttacking();
	}

	/// <summary> Attacking controls
	/// </summary>
	protected void ControlsAttacking() {
		if(controlsInterfaceJoystick.button2Down) {
			// Attacks start only from the Idle action state, so holding the button does not stack
			// coroutines.
			Attacking();
		}
	}

	protected void Attacking() {
		//Attack
		if(asset.characterAsset && asset.characterAsset.actionState == X_CharacterAsset.ActionState.Idle) {			
			//Play attack sound and animation
			asset.characterAsset.GoAttack();
			
			//Return to idle state after attack is done
			game.StartCoroutine(BackToIdleAfterAttackClipIsOver());
		}
	}
	
	//Return to idle state after attack is done
	IEnumerator BackToIdleAfterAttackClipIsOver() {
		//Wait for a while
		yield return 0;

		//Check that attack clip is finished before switching to idle action state. Dirty but works...
		Animator anim = asset.characterAsset._animation.animator;

		//Wait until attack clip starts
		while(anim.GetCurrentAnimatorStateInfo(0).shortNameHash != Animator.StringToHash("Attack")) {
			// Waits frames until the Attack state is active, so the check below does not read the
			// clip that came before it.
			yield return 0;
		}

		//Wait until attack normalized time is 1 (attack animation is finished)
		while(anim.GetCurrentAnimatorStateInfo(0).normalizedTime < 1) {
			// Normalized time reaches 1 when one play of the clip has ended.
			yield return 0;
		}
		
		//If press button 2 again -> Don't go idle mode -> Jump directly back to attack mode
		if(controlsInterfaceJoystick.button2Down) {
			// A held button chains another wait instead of returning to idle, so the state stays
			// Attack.
			game.StartCoroutine(BackToIdleAfterAttackClipIsOver());
		}else {
			//Go back to idle action state
			asset.characterAsset._animation.animator.Rebind();
			asset.characterAsset.GoIdle();
		}
	}
}
