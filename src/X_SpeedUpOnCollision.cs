/*
 * A pickup power whose setup adds nothing to the base class.
 */
using UnityEngine;

public class X_SpeedUpOnCollision : X_GetPickedUp {

	#region eventhandling
	public override void Initialization(Game game, X_Asset asset){
		base.Initialization(game, asset);
	}
	#endregion

}
