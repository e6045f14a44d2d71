/*
 * On blast during play or editor play, checks remaining fruits for a win. In play mode it also
 * adds 100 points.
 */
using UnityEngine;

public class X_WinWhenDestroyed : X_BlastOnImpact {


	public override void OnBlast(){
		if(game.gui.guiSubState == GuiSubState.playPlay || game.gui.guiSubState == GuiSubState.editorPlay){
			game.controls.gameMechanics.CheckMoreFruitsBeforeWin(slug);
		}
		if(GuiState.play == game.gui.guiState){
			game.controls.gameMechanics.DoPoinzBig(100);
		}
	}

}
