/*
 * Vehicle anatomy that adds rotor blade transforms and keeps the base setup.
 */
using UnityEngine;

public class X_Asset_Anatomy_Vehicle : X_Asset_Anatomy {
	public Transform[] rotorBlades;

	public void Initialization(Game game, X_Asset asset) {
		base.Initialization (game, asset);
	}
}
