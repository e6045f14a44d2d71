/*
 * Turns first-person input into a per-frame look vector and a held second button. On touch devices
 * it tracks which fingers started off the UI and follows one of them. Its movement since the
 * previous frame, scaled down, becomes the swipe, and a double tap holds button 2 until all
 * fingers lift. With a mouse, the swipe comes straight from the mouse axes and button 2 follows
 * the left mouse button.
 */
using UnityEngine;
using System.Collections.Generic;

public class ControlsInterfaceFirstperson : ControlsInterfaceJoystick
{
    Vector2 swipe;
    Vector2 oldSwipePosition = new Vector2();

    public Vector2 GetSwipeDirection(){
        return swipe;
    }

    float doubleTouchCounter = 0;
    bool doubleTap = false;

    int swipingRelevantFingerID = -1;
    /// <summary>
    /// Finger ids seen starting a touch, mapped to true when the touch began away from any UI
    /// element and so may drive the swipe.
    /// </summary>
    Dictionary<int, bool> swipableFingers = new Dictionary<int, bool> ();

    int oldTouchCount;
    public override void InputsTouch(){
        base.InputsTouch ();

        //Controls Touch
        if (Input.touchCount != oldTouchCount) {
            swipingRelevantFingerID = GetSwipingRelevantFingerID ();
        }
        
        oldTouchCount = Input.touchCount;

        if (Input.touchCount != oldTouchCount) {
            swipingRelevantFingerID = GetSwipingRelevantFingerID ();
        }
        
        oldTouchCount = Input.touchCount;

        //Gameplay Controller - Reading From Touch
        if (swipingRelevantFingerID >= 0) {

            try {
                Touch touch = GetTouchByFingerID (swipingRelevantFingerID);
                if (touch.phase == TouchPhase.Began) {
                    swipe = Vector2.zero;
                } else {
                    // Dividing by 25 scales pixels to look units: a finger moving from x 100 to x
                    // 150 between frames gives a swipe of (2, 0). A Began phase gives zero so the
                    // first contact does not jump from the stale position.
                    swipe = (touch.position - oldSwipePosition) / 25f;
                }

                oldSwipePosition = touch.position;
            } catch (System.Collections.Generic.KeyNotFoundException) {
                oldSwipePosition = Vector2.zero;
                swipe = Vector2.zero;
                MonoBehaviour.print("swipe zero because glitch");
            }
        } else {
            oldSwipePosition = Vector2.zero;
            swipe = Vector2.zero;
            MonoBehaviour.print("swipe zero");
        }

        foreach (Touch t in Input.touches) {
            // A double tap latches button 2 on; it is released only once every finger has lifted.
            if (t.tapCount == 2) {
                button2Down = true;
            }
        }

        if (Input.touchCount == 0)
            button2Down = false;
    }

    Touch GetTouchByFingerID(int fingerID){
        foreach (Touch touch in Input.touches) {
            if (touch.fingerId == fingerID) {
                return touch;
            }
        }

        throw new System.Collections.Generic.KeyNotFoundException ();
    }

    /// <summary>
    /// Updates swipableFingers from this frame's touches, dropping ended, cancelled or absent
    /// fingers, then returns the first remaining finger that began off the UI, or -1 if there is
    /// none.
    /// </summary>
    int GetSwipingRelevantFingerID(){

        foreach (Touch touch in Input.touches) {
            if (touch.phase == (TouchPhase.Began)) {
                if (game.eventSystem.IsPointerOverGameObject (touch.fingerId)) {
                    if (!swipableFingers.ContainsKey (touch.fingerId)) {
                        swipableFingers.Add (touch.fingerId, false);
                    }
                } else {
                    if (!swipableFingers.ContainsKey (touch.fingerId)) {
                        swipableFingers.Add (touch.fingerId, true);
                    }
                }
            }

            print ("phase of  " + touch.fingerId + " is " + touch.phase);

            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
                print ("should remove " + touch.fingerId); 
                if (swipableFingers.ContainsKey (touch.fingerId)) {
                    print ("removing " + touch.fingerId);
                    swipableFingers.Remove (touch.fingerId);
                }
            }
        }

        List<int> fingersToRemove = new List<int> ();
        foreach (KeyValuePair<int, bool> swipableFinger in swipableFingers) {

            int touchID = swipableFinger.Key;

            bool touchExists = false;
            foreach (Touch touch in Input.touches) {
                if (touch.fingerId == touchID) {
                    touchExists = true;
                }
            }

            if (!touchExists) {
                fingersToRemove.Add(touchID);
            }
        }
        foreach (int touchID in fingersToRemove) {
            swipableFingers.Remove(touchID);
        }

        foreach (KeyValuePair<int, bool> swipableFinger in swipableFingers) {
            if (swipableFinger.Value) {
                return swipableFinger.Key;
            }
        }

        return -1;
    }

    public override void InputsMouse ()
    {
        base.InputsMouse();

        swipe = new Vector2 (Input.GetAxis ("Mouse X"), Input.GetAxis ("Mouse Y"));

        button2Down = Input.GetMouseButton (0);
    }
}
