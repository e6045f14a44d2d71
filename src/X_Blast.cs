using UnityEngine;

public class X_Blast : X_Power
{
	public FeatherBlast featherBlast; //pewpew asset
	private bool blasted;

	public virtual void Blast() {
		// The flag is set only at the very end, so a Blast re-entered from OnBlast or Kill before
		// then would run again.
		if (blasted) { return; }

		asset.OnBlast();
		asset._audio.PlaySound("blast");

		//Create assets blast
		if(featherBlast) {
			// Instantiate is given the GameObject rather than the component, so the FeatherBlast
			// is looked up again on the copy.
			GameObject obj = Object.Instantiate(featherBlast.gameObject, transform.position, Quaternion.identity) as GameObject;
			obj.GetComponent<FeatherBlast>().Initialization(game, asset);
		}

		//Add poinz
		if(game.gui.guiState == GuiState.play) {
			// Points are awarded only in the play state, so blasts in the editor give no score.
			game.controls.gameMechanics.DoPoinzSmall(30, asset.transform);
		}

		//Kill asset
		asset.Kill();

		//Force inanimate blast state
		blasted = true;
	}
}
