/*
 * Supplies joystick-style movement and two button states for gameplay, either from an on-screen
 * knob with touch or from configurable keys with the mouse. Both paths write the same movement
 * properties, so consumers read them without knowing the source. A press registers only while the
 * GUI state is play, and a release always clears its flag. Subclasses override the press handlers
 * to trigger actions instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlsInterfaceJoystick : ControlsInterface { //control variant 1: joystick

	public int joystickRadius {get;set;}
	public bool button1Down {get;set;}
	public bool button2Down {get;set;}
	public float movementValue {get;set;} //can be analog
	public float movementValueX {get;set;} //can be analog
	public float movementValueY {get;set;} //can be analog
	public Vector2 movementDirection {get;set;} //normalized movement vector
	
	public RectTransform joystickRange;

	public JoystickKnob joystickKnob;

	////////////////////////////////
	//START
	public override void Initialization(Game game) {
		base.Initialization(game);

		// The cast applies before the division, so the pixel width is truncated first; a width of
		// 201 gives a radius of 100.
		joystickRadius = (int)joystickRange.sizeDelta.x/2;
		joystickKnob.Initialization(this, game);
	}
	
	////////////////////////////////
	//UPDATE
	public override bool Update() {
		if (!base.Update()) { //don't update if game not running
			return false;
		}

		return true;
	}

	public override void InputsTouch() { //touch for mobiles, default unity input on pc
		base.InputsTouch();

		//joystick
		movementValue = joystickKnob.GetTouchValue();
		movementValueX = joystickKnob.GetTouchValueX();
		movementValueY = joystickKnob.GetTouchValueY();
		movementDirection = joystickKnob.GetTouchDirection().normalized;
	}

	public override void InputsMouse() {
		base.InputsMouse();

		//joystick
		movementValue = (GetKeyboardDirection()==Vector2.zero ? 0 : 1);
		movementValueX = GetKeyboardDirection().x;
		movementValueY = GetKeyboardDirection().y;
		// A diagonal such as (1,1) normalizes to about (0.71, 0.71); zero stays zero.
		movementDirection = GetKeyboardDirection().normalized;

		//input mapping
		if (Input.GetKeyDown(game.controls.gameplayControls.button1)) {
			PressedButton1();
		}
		if (Input.GetKeyUp(game.controls.gameplayControls.button1)) {
			ReleasedButton1();
		}
		if (Input.GetKeyDown(game.controls.gameplayControls.button2)) {
			PressedButton2();
		}
		if (Input.GetKeyUp(game.controls.gameplayControls.button2)) {
			ReleasedButton2();
		}
	}

	Vector2 GetKeyboardDirection() {
		float movementX = 0;
		float movementY = 0;
		// Opposite keys cancel: holding up and down together gives y = 0.
		if (Input.GetKey(game.controls.gameplayControls.buttonUp)) {
			movementY++;
		}
		if (Input.GetKey(game.controls.gameplayControls.buttonDown)) {
			movementY--;
		}
		if (Input.GetKey(game.controls.gameplayControls.buttonLeft)) {
			movementX--;
		}
		if (Input.GetKey(game.controls.gameplayControls.buttonRight)) {
			movementX++;
		}
		
		return new Vector2(movementX, movementY);
	}

	public virtual void PressedButton1() {
		if (game.gui.guiState!=GuiState.play) { 
			return;
		}
		button1Down = true;
	}

	public virtual void ReleasedButton1() {
		button1Down = false;
	}

	public virtual void PressedButton2() {
		if (game.gui.guiState!=GuiState.play) { 
			return;
		}
		button2Down = true;
	}

	public virtual void ReleasedButton2() {
		button2Down = false;
	}
}
