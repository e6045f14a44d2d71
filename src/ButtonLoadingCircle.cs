/*
 * Caches the Image on the same object when Initialization is called; image stays unset until then.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonLoadingCircle : MonoBehaviour
{
	[HideInInspector]
	public Image image;

	public void Initialization()
	{
		image = GetComponent<Image>();
	}
}
