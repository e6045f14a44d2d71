using UnityEngine;

/// <summary>
/// Lightning bolt effect of LightningShot and FireboltShot. Drawing the bolt is the renderer's
/// part; the shots only trigger a strike or switch random strikes on.
/// </summary>
public class LightningSource : MonoBehaviour
{
	public bool strikeRandomly;
	public int strikeRandomlyRate;

	public void StrikeOnce()
	{
	}
}
