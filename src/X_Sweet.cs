/*
 * Pickup asset whose model scale pulses around its initial scale every frame.
 */
using UnityEngine;

public class X_Sweet : X_PickupAsset
{
	const float speed = 5;
	const float size = 0.1f;

	#region initialization

	protected override void InitializationChild ()
	{
		modelStartScale = _animation.transform.localScale;
	}

	#endregion

	protected override void UpdateChild ()
	{
		Hover();
	}

	void Hover ()
	{
		// Adds between -0.1 and 0.1 on each axis, one cycle about every 1.26 seconds.
		float newSize = Mathf.Sin (Time.time * speed) * size;
		Vector3 newScale = new Vector3 (newSize, newSize, newSize);
		_animation.transform.localScale = modelStartScale + newScale;
	}
}
