/*
 * Reads a named control's current value and maps it linearly onto the range between mapToMin and
 * mapToMax.
 */
using UnityEngine;

public class ControlInputHelper : MonoBehaviour
{
	public string controlName = string.Empty;
	public float mapToMin; 
	public float mapToMax = 90;

	public float GetCurrentControlValue()
	{
		return ControlInput.GetCurrentValue(controlName);
	}

	public float GetCurrentControlValueMapped()
	{
		// With the defaults 0 and 90, a value of 0.5 becomes 0.5 * 90 + 0 = 45.
		return GetCurrentControlValue() * (mapToMax - mapToMin) + mapToMin;
	} 
}
