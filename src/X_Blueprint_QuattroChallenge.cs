/*
 * Five-step guided scenario for the X_Blueprint base: four text steps around one asset step that
 * asks for a single placed item at a target position with a -90 degree yaw. Slots are allocated
 * before they are configured.
 */
using UnityEngine;

public class X_Blueprint_QuattroChallenge : X_Blueprint
{
	public override void InitializeSteps()
    {
        steps = new Step[5];

        steps[0] = new StepText(game, this);
		steps[1] = new StepText(game, this);
		steps[2] = new StepText(game, this);
		steps[3] = new StepAsset(game, this);
		steps[4] = new StepText(game, this);

		steps[0].Initialization("Good morning and welcome to the Valvivia Talnovo Game Creator!", new Vector3(  0, 0, 0));
		steps[1].Initialization("I'm the Valvivia ambassador and we are preparing a big racing event for tonight!", new Vector3(  0, 0, 0));
		steps[2].Initialization("You love racing games, right? I will help you setup the parcour!", new Vector3(  -5, 0, -5));
		// Asset step arguments: text, focus position, slug, target position, then rotation as
		// Euler angles.
		steps[3].Initialization("It's really easy. Drag and drop the finishing line from the inventory on this spot.", new Vector3(  -52, 0, -12), "x_quattrofinish", new Vector3(  -42, 0, -24), new Vector3(0, -90, 0));
        steps[4].Initialization("Extend your track and play it. Don't forget to SHARE your game. Have fun ;)", new Vector3(  -24, 0, -15));



    }
}
