using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen stick knob. Dragging moves it up to the joystick radius from its rest position; the
/// values are the offset relative to the radius, from -1 to 1 per axis. Releasing recentres it.
/// </summary>
public class JoystickKnob : MonoBehaviour, IDragHandler, IEndDragHandler
{
	private Game game;
	private ControlsInterfaceJoystick controlsInterfaceJoystick;
	private Vector3 startPosition;
	private Vector2 touchOffset;

	public void Initialization(ControlsInterfaceJoystick controlsInterfaceJoystick, Game game)
	{
		this.controlsInterfaceJoystick = controlsInterfaceJoystick;
		this.game = game;
		startPosition = transform.position;
	}

	public void OnDrag(PointerEventData eventData)
	{
		// The radius is in canvas units, the pointer in screen pixels.
		float radius = controlsInterfaceJoystick.joystickRadius * game.canvas.scaleFactor;
		Vector2 offset = eventData.position - new Vector2(startPosition.x, startPosition.y);
		if (offset.magnitude > radius)
			offset = offset.normalized * radius;
		transform.position = startPosition + new Vector3(offset.x, offset.y, 0f);
		touchOffset = offset / radius;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		transform.position = startPosition;
		touchOffset = Vector2.zero;
	}

	public float GetTouchValue()
	{
		return touchOffset.magnitude;
	}

	public float GetTouchValueX()
	{
		return touchOffset.x;
	}

	public float GetTouchValueY()
	{
		return touchOffset.y;
	}

	public Vector2 GetTouchDirection()
	{
		return touchOffset;
	}
}
