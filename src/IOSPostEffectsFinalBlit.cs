/*
 * Before its camera renders, blits the main camera's render texture to the screen with pass 3 of
 * that camera's blit material, when the effects are enabled.
 */
using UnityEngine;

public class IOSPostEffectsFinalBlit : MonoBehaviour
{
	private IOSPostEffects iOSPostEffects;

	void Start()
	{
		Camera mainCam = Camera.main;
		if(mainCam)
		{
			iOSPostEffects = mainCam.GetComponent<IOSPostEffects>();
		}
		else
		{
			iOSPostEffects = GameObject.Find("Main Camera").GetComponent<IOSPostEffects>();
		}
	}

	void OnPreRender()
	{
		if (iOSPostEffects.UseIOSPostEffects)
		{
			Graphics.Blit(iOSPostEffects.cameraRenderTexture, null, iOSPostEffects.cameraBlitMat, 3);
		}
	}
}
