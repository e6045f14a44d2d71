/*
 * A checkpoint the player must drive past before the in-game timer ends. It adds 20 seconds at
 * setup and removes them on removal. Trigger entry and exit use the same side test as a pass
 * check, and a pass from behind to ahead calls Passed. Triggering the power directly declares
 * victory.
 */
using UnityEngine;

public class X_WinWhenPassedInTime : X_Power {

	public bool passed{get;set;}
	private int carInFrontOrBehind;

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


	public override void DoPower(){
		game.gui.CallVictory(string.Empty);
	}
	public override void Loop(){
		base.Loop();
	}


	public override void OnTriggerEnter(Collider hit){
		// Once passed, trigger events are ignored until recycling or a snapshot restore clears the
		// flag.
		if(passed)
			return;
		X_Asset hitAsset = hit.GetComponent<X_Asset>();
		if(game.assets.CheckIfAssetIsPlayerAsset(hitAsset)){
			carInFrontOrBehind = CheckInFrontOrBehindOf(hitAsset.transform);
		}
	}
	public override void OnTriggerExit(Collider hit){
		if(passed)
			return;
		X_Asset hitAsset = hit.GetComponent<X_Asset>();
		if(game.assets.CheckIfAssetIsPlayerAsset(hitAsset)){
			// Counts only a player that was behind (1) on entry and ahead (-1) on exit.
			if(carInFrontOrBehind > 0 && CheckInFrontOrBehindOf(hitAsset.transform) < 0){
				Passed();
			}
		}
	}


	#endregion

	/// <summary>
	/// Returns -1 when the other transform lies ahead along this asset's forward axis, and 1 when
	/// it is beside or behind.
	/// </summary>
	public int CheckInFrontOrBehindOf(Transform check){
		//check if another transform is in driving direction of this asset
		Vector3 direction=(check.position - asset.transform.position).normalized;
		if(Vector3.Dot(direction, asset.transform.forward)>0) //95% are car faced to going from loc a to b
			return -1;
		return 1;
	}

	public void Passed(){
		// Set before the sub-state check, so a pass outside play still uses up the checkpoint.
		passed = true;
		if(GuiSubState.playPlay == game.gui.guiSubState || GuiSubState.editorPlay == game.gui.guiSubState){
			// In play or editor play, asks the game mechanics about checkpoints not yet passed,
			// switches to the activated model and adds 200 points.
			game.controls.gameMechanics.CheckMoreAssetsNotPassedYetBeforeWinFail(true);
			asset._animation.SwitchModel(asset._animation.modelActivated);
			game.controls.gameMechanics.DoPoinzBig(200);
		}
	}

	public override void OnRemove(){
		base.OnRemove();
		game.gui.guiPlay.guiIngame.ingameTimer.SetTimerDuration(-20, true);
	}
}
