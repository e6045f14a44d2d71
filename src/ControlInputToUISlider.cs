/*
 * Copies the mapped control value into a UI slider every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlInputToUISlider : ControlInputHelper
{
	public Slider targetSlider;

	void Update()
	{
		float val = GetCurrentControlValueMapped();

		// Without a slider assigned, the value is computed but dropped.
		if(targetSlider)
			targetSlider.value = val;
	}
}
