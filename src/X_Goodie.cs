/*
 * A pickup that pulses the tint of all its child renderers on every update and can shrink away on
 * a timer. The base tint is mainColor after initialization, or whatever SetColor last set.
 * RemoveAfterXSeconds arms a countdown that UpdateChild runs down. Recycle and snapshot restore
 * disarm the countdown and reset the scale to createdScale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class X_Goodie : X_PickupAsset
{
	private Color color;

	private float removeCounter;

	private float removeAfter;

	protected override void InitializationChild()
	{
		base.InitializationChild();

		//Set color to mainColor
		SetColor(mainColor);
	}

	public void SetColor(Color color)
	{
		this.color = color;
	}

	public override void OnRestoreSnapshot()
	{
		base.OnRestoreSnapshot();

		//remove after x sec
		removeCounter = 0;

		SetScale(createdScale, createdScale, createdScale);
	}

	public override void Recycle()
	{
		base.Recycle();

		//remove after x sec
		removeCounter = 0;

		SetScale(createdScale, createdScale, createdScale);
	}

	public void RemoveAfterXSeconds(float seconds)
	{
		removeCounter = seconds;
	}

	protected override void UpdateChild()
	{
		base.UpdateChild();

		//glow animation
		float f = Mathf.Abs(Mathf.Sin((Time.time + randomPhase) * 5f));

		// color for glowing effect
		Color col = Color.Lerp(this.color, (this.color + this.color + Color.green + Color.white) / 4f, f);

		foreach (Renderer r in GetComponentsInChildren<Renderer>())
		{
			r.material.SetColor("_Color", col);
		}

		//remove after x sec
		if (removeCounter > 0)
		{
			removeCounter -= Time.deltaTime;

			// Clamping to zero disarms the timer, so Disappear starts only once; it zeroes
			// targetScale and calls Kill one second later.
			if (removeCounter < 0)
			{
				removeCounter = 0;
				game.StartCoroutine(Disappear());
			}
		}
	}


	IEnumerator Disappear()
	{
		targetScale = Vector3.zero;

		yield return new WaitForSeconds(1);

		Kill();
	}

}
