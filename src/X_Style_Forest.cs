using UnityEngine;
using UnityEngine.UI;
using Monster.Domain;

/// <summary>
/// Both overrides only call base, so this behaves like X_Style.
/// </summary>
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
