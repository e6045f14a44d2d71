/*
 * Power base; subclasses override AddIndividualTargets to fill a character's attack targets.
 */
using UnityEngine;

public class X_AttackTarget : X_Power {

    public X_AttackTarget() { }

	public override void Initialization (Game game, X_Asset asset) {
		base.Initialization (game, asset);
	}

	public virtual void AddIndividualTargets() {}

}
