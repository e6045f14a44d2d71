/*
 * Inherits all joystick interface behaviour unchanged and adds no members.
 */
using UnityEngine;

public class ControlsInterfaceChopper : ControlsInterfaceJoystick {
}
