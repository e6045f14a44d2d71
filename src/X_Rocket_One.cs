/*
 * Asset that, on death, runs the base death handling and then Kill.
 */
using UnityEngine;

public class X_Rocket_One : X_Asset {

	public override void OnDead ()
	{
		base.OnDead ();
		Kill ();
	}
}
