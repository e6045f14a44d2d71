using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Adds swipe-to-look on top of the joystick: one finger that started outside UI drives the swipe
/// vector.
/// </summary>
public class ControlsInterfaceThirdperson : ControlsInterfaceJoystick { //control variant 1: joystick

	private Vector2 swipe;
	private Vector2 oldSwipePosition;

	/// <summary>
	/// Finger ID to whether that finger began outside UI and may swipe.
	/// </summary>
	Dictionary<int, bool> swipableFingers = new Dictionary<int, bool>();

	/// <summary>
	/// -1 means no finger is currently swiping.
	/// </summary>
	private int swipingRelevantFingerID = -1;

	private int oldTouchCount;

	public override void PressedButton1() {
		X_Controls_Joystick_Thirdperson controlsScript = controls as X_Controls_Joystick_Thirdperson;

		if (controlsScript) {
			controlsScript.Jump();
		}
	}

	public Vector2 GetSwipeDirection() {return(this.swipe);} //the two finger second fingers values of swiping

	////////////////////////////////
	//UPDATE

	public override void InputsTouch() { //touch for mobiles, default unity input on pc, swiping input only here in thirdperson controlss
		base.InputsTouch();

		//check for new touches or unregistered touches
		if (Input.touchCount != oldTouchCount) {
			swipingRelevantFingerID = GetSwipingRelevantFingerID();
		}
		oldTouchCount = Input.touchCount;

		//update swipe values
		if (Input.touchCount != oldTouchCount) {
			swipingRelevantFingerID = GetSwipingRelevantFingerID();
		}
		oldTouchCount = Input.touchCount;
		
		if (swipingRelevantFingerID>=0) {
			try {
			
			Touch touch = GetTouchByFingerID(swipingRelevantFingerID);
			// A fresh touch gives zero swipe so the first frame does not jump from the previous
			// finger's position.
			if (touch.phase == TouchPhase.Began) {
				this.swipe = Vector2.zero;
			} else {
				// Pixel delta divided by 25; a 50 pixel move in one frame gives a swipe of 2.
				this.swipe = (touch.position-oldSwipePosition)/25;
			}
			this.oldSwipePosition = touch.position;
			
			} catch (System.Collections.Generic.KeyNotFoundException) {
				this.oldSwipePosition = Vector2.zero;
				this.swipe = Vector2.zero;
				print("swipe zero because glitch");
			}
		} else {
			this.oldSwipePosition = Vector2.zero;
			this.swipe = Vector2.zero;
			print("swipe zero");
		}
	}

	public Touch GetTouchByFingerID(int fingerID) {
		for (int i = 0; i<Input.touches.Length; i++) {
			if (Input.touches[i].fingerId == fingerID) {return(Input.touches[i]);}
		}
		// Callers rely on this exception type to detect a vanished finger.
		throw new System.Collections.Generic.KeyNotFoundException();
	}
	
	public int GetSwipingRelevantFingerID() {
		//find swipable fingers
		for (int i = 0; i<Input.touches.Length; i++) {
			Touch touch = Input.touches[i];
			if (touch.phase == TouchPhase.Began) {
				// Fingers that begin over UI (joystick, buttons) are recorded as non-swipable so
				// they never rotate the view.
				if (game.eventSystem.IsPointerOverGameObject(touch.fingerId)) {
					if (!swipableFingers.ContainsKey(touch.fingerId)) {
						swipableFingers.Add(touch.fingerId, false);
					}
				} else {
					if (!swipableFingers.ContainsKey(touch.fingerId)) {
						swipableFingers.Add(touch.fingerId, true);
					}
				}
			}
			
			print("phase of  "+touch.fingerId+" is "+touch.phase.ToString());
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) { //remove fingers on ending
				print("should remove "+touch.fingerId);
				if (swipableFingers.ContainsKey(touch.fingerId)) {
					print("removing "+touch.fingerId);
					swipableFingers.Remove(touch.fingerId);
				}
			}
		}
		
		//remove old fingers in dictionary that are not represented in touch array anymore
		foreach (KeyValuePair<int, bool> pair in new List<KeyValuePair<int, bool>>(swipableFingers)) { //iterate over a copy so entries can be removed from the dictionary
			int thisFingerID = pair.Key;
			bool thisFound = false;

			for (int i = 0; i<Input.touches.Length; i++) {
				if (Input.touches[i].fingerId == thisFingerID) {
					thisFound = true;
				}
			}

			if (thisFound == false) {
				swipableFingers.Remove(thisFingerID);
			}
		}
		
		//get relevant finger
		foreach (KeyValuePair<int, bool> pair in swipableFingers) { //found finger, quit loop
			if (pair.Value == true) { //found first swipable
				return(pair.Key);
			}
		}
		return(-1); //no swipable fingers
	}
	
	public override void InputsMouse() { //mouse or keys controls and rotate
		base.InputsMouse();
		
		// With mouse input, holding the left button both sets button2Down and drives the swipe
		// from mouse axes.
		button2Down = Input.GetMouseButton(0);
		if (button2Down) {
			this.swipe = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
		} else {
			this.swipe = Vector2.zero;
		}
	}
	
}
