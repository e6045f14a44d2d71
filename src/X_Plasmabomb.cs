/*
 * Same two-second emission pulse as X_CubeLightBlue, but it uses the renderer under sphereInside,
 * which must be assigned before InitializationChild runs.
 */
using UnityEngine;

public class X_Plasmabomb : X_Asset
{
	Material material;
	public Transform sphereInside;

	protected override void InitializationChild(){
		material = sphereInside.GetComponentInChildren<Renderer>().material;
	}

	protected override void UpdateChild()
	{
		float emission = Mathf.PingPong (Time.time, 1);
		Color baseColor = Color.grey;
		Color finalColor = baseColor * Mathf.LinearToGammaSpace (emission);
		material.SetColor ("_EmissionColor", finalColor);
	}
}
