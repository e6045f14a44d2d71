/*
 * Blueprint of two text steps, both placed at the origin, since the ambassador start position is
 * zero.
 */
using UnityEngine;

public class X_Blueprint_FroggyFarm : X_Blueprint {

	public X_Blueprint_FroggyFarm () {

	}

	public override Vector3 AmbassadorStartPosition () {
		return Vector3.zero;
	}

	public override void InitializeSteps () {
		steps = new Step[]{
			new StepText (game, this),
			new StepText (game, this)
		};
		steps[0].Initialization ("Hi there, great you found us! Please CLICK me.", AmbassadorStartPosition());
		steps[1].Initialization ("test.", Vector3.zero);
	}

}
