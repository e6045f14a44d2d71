using UnityEngine;

/// <summary>
/// Effect spawned by X_Smash, tinted with the smashing asset's main colour.
/// </summary>
public class StrikeEffect : MonoBehaviour
{
	public Color color = Color.white;

	public void SetColor(Color color)
	{
		this.color = color;
	}
}
