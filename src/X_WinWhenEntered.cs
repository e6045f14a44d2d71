/*
 * Declares victory as soon as the player's asset enters the trigger. Every other handler only
 * passes through to the base class.
 */
using UnityEngine;

public class X_WinWhenEntered : X_Power {


	#region eventhandling
	public override void Initialization(Game game, X_Asset asset){
		base.Initialization(game, asset);
	}
	public override void Recycle(){
		base.Recycle();
	}
	public override void OnRestoreSnapshot(){
		base.OnRestoreSnapshot();
	}

	public override void DoPower(){

	}
	public override void Loop(){
		base.Loop();
	}

	public override void OnTriggerEnter(Collider hit){
		X_Asset asset = hit.GetComponent<X_Asset>();
		// Non-player assets entering the trigger are ignored.
		if(game.assets.CheckIfAssetIsPlayerAsset(asset)){
			game.gui.CallVictory(string.Empty);
		}
	}
		
	#endregion
}
