/*
 * Attaches an in-game health bar to the asset at setup. The bar is shown whenever health is gained
 * or damage is taken. It is hidden on death, on snapshot restore, and in any sub-state other than
 * play or editor play.
 */
using UnityEngine;

public class X_ShowHealthpoints : X_Power {

	public HealthBar healthBar;


	#region eventhandling
	public override void Initialization(Game game, X_Asset asset){
		base.Initialization(game, asset);
		CreateHealthBar();
	}
	private void CreateHealthBar(){
		healthBar = game.gui.guiPlay.guiIngame.AddHealthBar(asset);
	}
	public override void OnRemove(){
		base.OnRemove();
		// Unity's bool test on an object is false once that object is destroyed, so a bar that is
		// already gone is skipped.
		if(healthBar)
			Destroy(healthBar.gameObject);
	}
	public override void OnRestoreSnapshot(){
		base.OnRestoreSnapshot();
		healthBar.StopDisplaying();
	}
	public override void OnSubStateChangeSpecific(GuiSubState subState){
		if(healthBar){
			if(subState != GuiSubState.playPlay && subState != GuiSubState.editorPlay){
				healthBar.StopDisplaying();
			}
		}
	}
	public override void OnGainHealthpoints(float amount){
		healthBar.DisplayHealth();
	}
	public override void OnTakeDamage(float damage, string attackType = "none"){
		healthBar.DisplayHealth();
	}
	public override void OnDead(){
		healthBar.StopDisplaying();
	}
	#endregion

}
