/*
 * Pulses the emission of the first child renderer's material from black to grey and back over a
 * two-second cycle, updated each UpdateChild.
 */
using UnityEngine;

public class X_CubeLightBlue : X_Asset
{
	Material material;
	public Transform sphereInside;

	protected override void InitializationChild(){
		material = GetComponentInChildren<Renderer>().material;
	}

	protected override void UpdateChild()
	{
		float emission = Mathf.PingPong (Time.time, 1);
		Color baseColor = Color.grey;
		Color finalColor = baseColor * Mathf.LinearToGammaSpace (emission);
		material.SetColor ("_EmissionColor", finalColor);
	}
}
