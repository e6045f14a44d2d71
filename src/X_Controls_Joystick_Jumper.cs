/*
 * Birdview joystick control under its own type, adding no behavior.
 */
using UnityEngine;

public class X_Controls_Joystick_Jumper : X_Controls_Joystick_Birdview {}
