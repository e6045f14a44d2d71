/*
 * Gives the selected asset a random relative rotation and scale, each drawn from minus to plus its
 * range, and does nothing when no asset is selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreatorToolset : MonoBehaviour { 
	public float randomizeScaleRange = 10.0f;
	public float randomizeRotationRange = 10.0f;

	public void RandomizeAsset () {	
		if (Game.game.controls.selectAndDrag.GetSelectedAsset () != null) {
			Game.game.controls.selectAndDrag.GetSelectedAsset ().RotateRelatively (Random.Range (-randomizeRotationRange, randomizeRotationRange));
			Game.game.controls.selectAndDrag.GetSelectedAsset ().ScaleRelatively (Random.Range (-randomizeScaleRange, randomizeScaleRange));
		}
	}
}
