/*
 * Base UI element that caches its RectTransform and offers chainable show, hide and toggle, size
 * access, and an eased move to a world position. Subclasses call base.Awake so rect gets filled.
 */
using System.Collections;
using UnityEngine;

public class NewUIRect : MonoBehaviour 
{
	public RectTransform rect;
	[HideInInspector]
	public bool toggle;
	[HideInInspector]
	public float moveToCounter;

	protected virtual void Awake ()
	{
		rect = GetComponent<RectTransform>();
	}
	
	public virtual void Start ()
	{
		
	}

	public virtual NewUIRect Show()
	{
		if (gameObject == null)
		{
			Debug.LogWarning("Gameobject is null, this call should be catched.");
			return this;
		}
		gameObject.SetActive(true);
		return this;
	}
	
	public virtual NewUIRect Hide()
	{
		if (gameObject == null)
		{
			Debug.LogWarning("Gameobject is null, this call should be catched.");
			return this;
		}
		gameObject.SetActive(false);
		return this;
	}

	public virtual Vector2 GetDimensions()
    {
		return rect.sizeDelta;
    }

	public virtual void SetDimensions(Vector2 dimensions)
    {
		rect.sizeDelta = dimensions;
    }

	public virtual void Toggle()
	{
		if (gameObject == null)
		{
			Debug.LogWarning("Gameobject is null, this call should be catched.");
			return;
		}
		if (!gameObject.activeSelf)
		{
			// toggle records the state just switched to: true after showing, false after hiding.
			toggle = true;
			Show();

		}
		else
		{
			toggle = false;
			Hide();
		}
	}

	public virtual NewUIRect MoveTo(Vector3 targetPosition)
	{
		StopCoroutine("MoveToRoutine");
		// Stopping by name and zeroing the counter restarts the move from the current position
		// instead of running two at once.
		moveToCounter = 0f;
		StartCoroutine("MoveToRoutine", targetPosition);
		return this;
	}

	public virtual IEnumerator MoveToRoutine(Vector3 targetPosition)
	{
		Vector3 routineStartPosition = transform.position;
		while (moveToCounter < 1f)
		{
			float positionX = Mathfx.Coserp(routineStartPosition.x, targetPosition.x, moveToCounter);
			float positionY = Mathfx.Coserp(routineStartPosition.y, targetPosition.y, moveToCounter);
			float positionZ = Mathfx.Coserp(routineStartPosition.z, targetPosition.z, moveToCounter);

			transform.position = new Vector3(positionX, positionY, positionZ);
			// The counter grows by frame time, so a move takes about one second whatever the
			// distance; the final line snaps exactly onto the target.
			moveToCounter += Time.deltaTime;
			yield return null;
		}

		transform.position = targetPosition;
		targetPosition = Vector3.zero;
		yield break;
	}
}
