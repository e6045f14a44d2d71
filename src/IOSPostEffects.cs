using UnityEngine;

/// <summary>
/// Camera post effect on iOS; IOSPostEffectsFinalBlit blits its render texture with its material.
/// </summary>
public class IOSPostEffects : MonoBehaviour
{
	public bool UseIOSPostEffects;
	public RenderTexture cameraRenderTexture;
	public Material cameraBlitMat;
}
