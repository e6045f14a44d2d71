/*
 * Three-step text tutorial blueprint, with the ambassador placed at the origin given by
 * AmbassadorStartPosition.
 */
using UnityEngine;

public class X_Blueprint_AllAssets : X_Blueprint
{
	public override Vector3 AmbassadorStartPosition()
	{
		return new Vector3(0, 0, 0);
	}

	public override void InitializeSteps()
	{
		steps = new Step[3] { new StepText(game, this), new StepText(game, this), new StepText(game, this) };
		steps[0].Initialization("Hi there! I'm Filu from Mimevo! Good to see you!", AmbassadorStartPosition());
		steps[1].Initialization("2", AmbassadorStartPosition());
		steps[2].Initialization("3", AmbassadorStartPosition());
	}
}
