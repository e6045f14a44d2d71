/*
 * Awards points when the player's asset drives past this asset. The side the player was on at
 * trigger entry is compared with the side at exit. Setup adds 20 seconds to the in-game timer and
 * removal takes them back. Recycling or restoring a snapshot re-arms the one-time pass.
 */
using UnityEngine;

public class X_ScoreWhenPassed : X_Power {

	private int carInFrontOrBehind;
	private bool passed;

	#region eventhandling
	public override void Initialization(Game game, X_Asset asset){
		base.Initialization(game, asset);
		game.gui.guiPlay.guiIngame.ingameTimer.SetTimerDuration(20, true);
	}
	public override void Recycle(){
		base.Recycle();
		passed = false;
	}
	public override void OnRestoreSnapshot(){
		base.OnRestoreSnapshot();
		passed = false;
	}
	public override void OnTriggerEnter(Collider hit){
		X_Asset hitAsset = hit.GetComponent<X_Asset>();
		if(game.assets.CheckIfAssetIsPlayerAsset(hitAsset)){
			carInFrontOrBehind = CheckInFrontOrBehindOf(hitAsset.transform);
		}
	}
	public override void OnTriggerExit(Collider hit){
		X_Asset hitAsset = hit.GetComponent<X_Asset>();
		if(game.assets.CheckIfAssetIsPlayerAsset(hitAsset)){
			// A pass means the player was behind on entry (1) and ahead on exit (-1).
			if(carInFrontOrBehind > 0 && CheckInFrontOrBehindOf(hitAsset.transform) < 0){
				Passed();
			}
		}
	}


	#endregion

	/// <summary>
	/// Returns -1 when the other transform is ahead along this asset's forward axis (positive dot
	/// product) and 1 otherwise. For example, a player straight ahead gives a dot of 1, so the
	/// result is -1; a player exactly to the side gives 0, so the result is 1.
	/// </summary>
	public int CheckInFrontOrBehindOf(Transform check){
	//check if another transform is in driving direction of this asset
		Vector3 direction=(check.position - asset.transform.position).normalized;
		if(Vector3.Dot(direction, asset.transform.forward)>0) //95% are car faced to going from loc a to b
			return -1;
		return 1;
	}

	public void Passed(){
		// Passes outside play or editor play are ignored and do not consume the one-time flag.
		if(!(game.gui.guiSubState == GuiSubState.playPlay || game.gui.guiSubState == GuiSubState.editorPlay))
			return;

		if(!passed){
			passed = true;
			// Only the first pass after a reset switches to the dead model. Points are added only
			// in play mode, not in the editor.
			asset._animation.SwitchModel(asset._animation.modelDead);
			if(GuiState.play == game.gui.guiState){
				game.controls.gameMechanics.DoPoinzBig(200);
			}
		}
	}

	public override void OnRemove(){
		base.OnRemove();
		game.gui.guiPlay.guiIngame.ingameTimer.SetTimerDuration(-20, true);
	}
}
