using UnityEngine;

/// <summary>
/// Button with an on and an off state; each click switches to the other one.
/// </summary>
public class ToggleButton : TalnovoButton
{
	private bool isOn;

	public override void OnClick()
	{
		base.OnClick();

		if (isOn)
			ToggleOff();
		else
			ToggleOn();
	}

	public virtual ToggleButton ToggleOn()
	{
		isOn = true;
		return this;
	}

	public virtual ToggleButton ToggleOff()
	{
		isOn = false;
		return this;
	}
}
