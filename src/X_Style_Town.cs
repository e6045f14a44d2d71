/// <summary>
/// Overrides InitializationChild and Stylize only to call their X_Style base versions.
/// </summary>
public class X_Style_Town : X_Style
{
	protected override void InitializationChild()
	{
		base.InitializationChild();
	}

	protected override void Stylize()
	{
		base.Stylize();
	}
}
