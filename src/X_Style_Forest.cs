/*
 * X_Style subclass whose InitializationChild and Stylize overrides only call the base versions.
 */
using UnityEngine;
using UnityEngine.UI;

public class X_Style_Forest : X_Style {
	protected override void InitializationChild()
	{
		base.InitializationChild();	
	}

	protected override void Stylize()
	{
		base.Stylize();
	}
}
