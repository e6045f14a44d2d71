/*
 * UI entry that pairs an image with the power it stands for; the power is assigned from code.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdditionalPowerItem : MonoBehaviour 
{
	public Image image;
	[HideInInspector]
	public X_Power power;
}
