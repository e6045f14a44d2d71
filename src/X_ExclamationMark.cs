/*
 * Update replaces X_Asset's without calling it, spinning _animation at 20 degrees per second about
 * Y and aiming ring at the main camera.
 */
using UnityEngine;

public class X_ExclamationMark : X_Asset
{
	public Sprite popupIcon;
	public string popupTitle;
	public string popupText;
	public Transform ring;

	public override void Update()
	{
		_animation.transform.Rotate(0,20 * Time.deltaTime, 0);
		ring.transform.LookAt(Camera.main.transform);
		ring.transform.Rotate(90f, 0, 90f);
	}
}
