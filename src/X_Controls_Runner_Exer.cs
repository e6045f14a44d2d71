/*
 * Steers the runner from ControlInput's "x" value instead of keys or swipes, stepping left at 0.3
 * or below and right at 0.7 or above.
 */
using UnityEngine;

public class X_Controls_Runner_Exer : X_Controls_Runner {
	private float oldVal = -1;

	public override void Initialization (Game game, X_Asset asset) {
		base.Initialization (game, asset);
	}
	

	protected override void Steps() {
		float exerBasedVal = ControlInput.GetCurrentValue("x");
		float fromExerLimit = 0.3f;
		// Starting oldVal at -1 makes the first reading count; a value held unchanged, such as 0.2
		// twice, steps only once.
		if(exerBasedVal <= fromExerLimit && oldVal != exerBasedVal) {
			GoLeft();
		} else if (exerBasedVal >= (1 - fromExerLimit) && oldVal != exerBasedVal) {
			GoRight();
		}
		oldVal = exerBasedVal;
	}
}
