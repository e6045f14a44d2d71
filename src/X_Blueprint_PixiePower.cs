/*
 * Blueprint of three text steps, each shown at the ambassador start position, which is the world
 * origin.
 */
using UnityEngine;

public class X_Blueprint_PixiePower : X_Blueprint {

	public X_Blueprint_PixiePower () {

	}

	public override Vector3 AmbassadorStartPosition () {
		return Vector3.zero;
	}

	public override void InitializeSteps () {
		steps = new Step[]{
			new StepText (game, this),
			new StepText (game, this),
			new StepText (game, this)
		};
		steps[0].Initialization ("Hi there!", AmbassadorStartPosition());
		steps[1].Initialization ("2", AmbassadorStartPosition());
		steps[2].Initialization ("3", AmbassadorStartPosition());
	}

}
