/*
 * Five-step guided scenario mirroring the first racing blueprint, but the asset step places a
 * checkpoint slug at a different spot with a 35 degree yaw. Steps are allocated first, then
 * configured in index order.
 */
using UnityEngine;

public class X_Blueprint_QuattroChallenge2 : X_Blueprint {

	

	public override void InitializeSteps()
	{
		steps = new Step[5];
		
		steps[0] = new StepText(game, this);
		steps[1] = new StepText(game, this);
		steps[2] = new StepText(game, this);
		steps[3] = new StepAsset(game, this);
		steps[4] = new StepText(game, this);
		
		steps[0].Initialization("Hello and welcome to the Valvivia Talnovo quattro Game Creator!", new Vector3(  0, 0, 0));
		steps[1].Initialization("I'm the Valvivia ambassador and we are preparing a big racing event for tonight!", new Vector3(  0, 0, 0));
		steps[2].Initialization("You love racing games, right? I will help you setup the parcour!", new Vector3(  -14, 0, 09));
		// Overload takes text, focus position, slug, target position and Euler rotation, matching
		// StepAsset.
		steps[3].Initialization("It's really easy. Drag and drop a checkpoint on the road from the inventory on this spot.", new Vector3(  17, 0, 13), "x_quattrogate2", new Vector3(  23, 0, 13), new Vector3(0, 35, 0));
		steps[4].Initialization("Extend your track and play it. Don't forget to SHARE your game. Have fun ;)", new Vector3(  -14, 0, 09));
		
		
		
	}
}
