/*
 * Joystick variant where button 1 calls Jump on jumper controls if present, without setting
 * button1Down.
 */
using UnityEngine;

public class ControlsInterfaceJumper : ControlsInterfaceJoystick {

	public override void PressedButton1() {
		X_Controls_Joystick_Jumper controlsScript = controls as X_Controls_Joystick_Jumper;

		if (controlsScript) {
			controlsScript.Jump();
		}
	}
	public override void PressedButton2() {
		
	}
}
