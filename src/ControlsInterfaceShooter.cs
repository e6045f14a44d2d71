/*
 * Joystick variant whose button 1 press does nothing, so button1Down stays unset.
 */
using UnityEngine;

public class ControlsInterfaceShooter : ControlsInterfaceJoystick {
	
	public override void PressedButton1() {
	}
}
