/*
 * Base for player controls: Initialization registers it with the asset's controls and, when a
 * prefab is assigned, has the gameplay controls create an interface canvas for it. Each Loop runs
 * ControlsPlaymode only while CheckControls passes, and sub-state changes start or stop the
 * current player's active controls. Subclasses supply ControlsPlaymode, StartControls and
 * StopControls.
 */
using UnityEngine;

public class X_Controls : X_Power
{
	public ControlsInterface controlsInterfacePrefab;
	private bool initialized;

	public ControlsInterface controlsInterface { get; set; }
	
	public override void Initialization(Game game, X_Asset asset) {
		base.Initialization(game, asset);
		
		//Asset controls
		asset.AddAssetControls(this);

		//Controls interface
		if(controlsInterfacePrefab) {
			//Add controls interface when this asset are in active play mode
			controlsInterface = game.controls.gameplayControls.AddGameplayControlsCanvas(controlsInterfacePrefab);
		}else {
			Debug.Log("No controls interface assigned (prefab).");
		}

		// Set last, so CheckControls returns false and Loop does nothing until Initialization has
		// run.
		initialized = true;
	}

	public override void Loop() {
		base.Loop();
		
		//Update controls
		if(!CheckControls()) { return; }
		ControlsPlaymode();
	}

	public override void OnSubStateChangeSpecific(GuiSubState subState) {
		if(asset != game.assets.currentPlayerAsset) { return; }
		if(asset.activeControls != this) { return; }
				
		// Either play sub-state starts controls; every other sub-state, such as a pause, stops
		// them.
		if(subState == GuiSubState.editorPlay || subState == GuiSubState.playPlay) {
			StartControls();
		}else {
			StopControls();
		}
	}

	public override void OnEquip() {	
		asset.RemoveAssetControls(this);
	}

	public override void OnUnequip() {
		asset.AddAssetControls(this);
	}

	public override void OnRestoreSnapshot() {
		base.OnRestoreSnapshot();
	}

	public virtual bool CheckControls() {		
		if(!initialized) { return false; }
		if(asset.isDead) { return false; }
		if(asset != game.assets.currentPlayerAsset) { return false; }
		if(asset.activeControls != this) { return false; }
		
		//Play and editor play mode only
		if(game.gui.guiSubState != GuiSubState.playPlay && game.gui.guiSubState != GuiSubState.editorPlay) { return false; }

		return true;
	}

	public virtual void ControlsPlaymode() {
		return;
	}

	public virtual void StartControls() {
		// controlsInterface stays null when no prefab was assigned; then only subclass start work
		// runs.
		if(controlsInterface) {
			controlsInterface.SetPlayer(this);
			game.controls.gameplayControls.ActivateGameplayControls(controlsInterface);
		}
	}

	public virtual void StopControls() {
		return;
	}
}
