/*
 * Overrides pointer down and up only to forward them to the base car-controls button, adding no
 * behaviour of its own.
 */
using UnityEngine;

public class CarControlsButtonLeft : CarControlsButton
{
	public override void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
	{
		base.OnPointerDown(eventData);
	}
	
	public override void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
	{
		base.OnPointerUp(eventData);
	}
}
