/*
 * A power whose setup and loop only pass through to the base class, and whose trigger does
 * nothing.
 */
using UnityEngine;

public class X_ReleaseLoot : X_Power {



	#region eventhandling
	public override void Initialization(Game game, X_Asset asset){
		base.Initialization(game, asset);
	}

	public override void DoPower(){
		 
	}
	public override void Loop(){
		base.Loop();
	}
	#endregion
}
