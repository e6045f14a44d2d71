/*
 * Turns pointer input on a UI element into events. A press released less than 0.2 seconds after it
 * went down raises onPress, and the start of a drag raises onBeginDrag. A coroutine measures how
 * long the pointer is held by adding each frame's time to a counter until pointer up stops it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class EditorCameraController : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler {
    private float counter = 0.0f;
    private bool isCounting = false;
    private IEnumerator counterRoutine;

    public UnityEvent onPress;
    public UnityEvent onBeginDrag;
    public string action;

    public virtual void  OnPointerDown (PointerEventData eventData) {
        Debug.Log(eventData.position);
        StartCounterRoutine();
    }

    public virtual void OnPointerUp (PointerEventData eventData) {
        Debug.Log(eventData.position);
        StopCounterRoutine();
        // Example: a release after 0.15 s of frames leaves counter at 0.15, so onPress fires;
        // after 0.3 s it does not, even when there was no drag.
        if(counter < 0.2f) {
            onPress.Invoke();
        }
    }

    public virtual void OnBeginDrag (PointerEventData eventData) {
        onBeginDrag.Invoke();
    }

    public virtual void OnDrag (PointerEventData eventData) {
        Debug.Log(Game.game);
    }

    public virtual void OnEndDrag (PointerEventData eventData) {
    }

    private void StartCounterRoutine() {
        // Stopping first keeps a single counting routine, because two routines would both add to
        // the same counter.
        StopCounterRoutine();
        counterRoutine = CounterRoutine();
        isCounting = true;
        StartCoroutine(counterRoutine);
    }

    private void StopCounterRoutine() {
        if(counterRoutine != null) {
            StopCoroutine(counterRoutine);
        }
        isCounting = false;
    }

    private IEnumerator CounterRoutine() {
        counter = 0.0f;
        while (isCounting) {
            counter += Time.deltaTime;
            yield return null;
        }
    }
}
