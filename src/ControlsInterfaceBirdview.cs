/*
 * Maps joystick button 1 to a jump, but only when the assigned controls are birdview joystick
 * controls.
 */
using UnityEngine;

public class ControlsInterfaceBirdview : ControlsInterfaceJoystick {

    public override void PressedButton1(){
        X_Controls_Joystick_Birdview xComtrolsBirdview = (controls as X_Controls_Joystick_Birdview);

        if (xComtrolsBirdview) {
            xComtrolsBirdview.Jump ();
        }
    }
}
