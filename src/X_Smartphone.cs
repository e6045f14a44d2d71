/*
 * Pulses the model's scale by adding sin(time × 5) × 0.1 to each axis of its starting scale, so a
 * scale of 1 swings between 0.9 and 1.1.
 */
using UnityEngine;

public class X_Smartphone : X_PickupAsset
{
	const float speed = 5f;
	const float size = 0.1f;

	protected override void InitializationChild(){
		modelStartScale = _animation.transform.localScale;
	}

	protected override void UpdateChild()
	{
		Hover();
	}
	
	void Hover()
	{
		float offset = Mathf.Sin (Time.time * speed) * size;
		Vector3 newScale = new Vector3 (offset, offset, offset);
		_animation.transform.localScale = modelStartScale + newScale;
	}
}
