/*
 * Overrides pointer down and up, but both only forward the event to the base button.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CarControlsButtonRight : CarControlsButton {

	public CarControlsButtonRight() {
	}

	public override void OnPointerDown(PointerEventData eventData) {
		base.OnPointerDown(eventData);
	}
	
	public override void OnPointerUp(PointerEventData eventData) {
		base.OnPointerUp(eventData);
	}
}
