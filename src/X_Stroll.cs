/*
 * A power whose setup, per-frame update and strolling step all have empty bodies.
 */
using UnityEngine;

public class X_Stroll : X_Power {


	#region eventhandling
	public override void Initialization(Game game, X_Asset asset){

	}
	public void Update(){

	}
	#endregion

	private void Strolling(){
	}
}
