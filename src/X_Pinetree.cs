/*
 * UpdateChild spins the tree and pulses its scale only when its private flags are set; both start
 * false.
 */
using UnityEngine;

public class X_Pinetree : X_Asset
{
	private bool rotating = false;

	private bool pulsating = false;

	protected override void InitializationChild()
	{
	}

	protected override void UpdateChild()
	{
		if (rotating)
		{
			transform.Rotate(5, 5, 5);
		}

		if(pulsating)
		{
			// Each frame this adds sin(5t)/30, at most 1/30, to every axis of the scale.
			transform.localScale += new Vector3(Mathf.Sin(Time.time * 5)/30, Mathf.Sin(Time.time * 5)/30, Mathf.Sin(Time.time * 5)/30);
		}
	}
}
