using System.Collections.Generic;

/// <summary>
/// Values of the external controller by control name (e.g. "x"), from 0 to 1. The device sets
/// them; a name it has not set reads 0.
/// </summary>
public static class ControlInput
{
	public static Dictionary<string, float> values = new Dictionary<string, float>();

	public static float GetCurrentValue(string name)
	{
		float value;
		values.TryGetValue(name, out value);
		return value;
	}
}
