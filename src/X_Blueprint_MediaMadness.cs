/*
 * Defines an eight-step guided sequence with asset steps at indices 3, 4 and 6, and overrides the
 * ambassador start position to (0, 1, 0).
 */
using UnityEngine;

public class X_Blueprint_MediaMadness : X_Blueprint{
	/// <summary>
	/// Step 0 reads this value, so changing it moves that step's vector too.
	/// </summary>
	public override Vector3 AmbassadorStartPosition(){ return new Vector3(0f, 1f, 0f); }

	public override void InitializeSteps()
	{
		// Instance new Step Objects
		steps = new Step[] {
			new StepText(game, this),
			new StepText(game, this),
			new StepText(game, this),
			new StepAsset(game, this),
			new StepAsset(game, this),
			new StepText(game, this),
			new StepAsset(game, this),
			new StepText(game, this)
		};

		// Setup up the Step Objects with their Properties
		steps [0].Initialization ("Hi there, great you found me! Please CLICK me.", AmbassadorStartPosition());
		// From here on the vectors are written out literally, so they do not follow a change to
		// AmbassadorStartPosition.
		steps [1].Initialization ("My name is Bill the Bull and I'm completely lost with modern technology :(", new Vector3(0f, 1f, 0f));
		steps [2].Initialization ("Do you help me to apply to this digital world?", new Vector3(0f, 1f, 0f));
		steps [3].Initialization ("Cool! We would need to setup a platform first to connect to the other side.", new Vector3(1.5f, 1f, 0f), "x_platformblue", new Vector3(6f, 0f, 0f), Vector3.zero);
		// As with every asset step, the arguments are message, vector, string key, then two more
		// vectors.
		steps [4].Initialization ("Much better. Now do you see this so called... 'smartphone' in your inventory? Place one here!", new Vector3(9f, 1f, 0f), "x_smartphone", new Vector3(12f, 1f, 0f), Vector3.zero);
		steps [5].Initialization ("What mesmerizing devices! I want to collect them all and learn about them!", new Vector3(10f, 1f, 0f));
		steps [6].Initialization ("My best friend, Will the Wizard, is at my support. Can you call him?", new Vector3(0f, 1f, 0f), "x_lizardwizard", new Vector3(-3.5f, 1f, 0f), new Vector3(0f, 0f, 0f));
		steps [7].Initialization ("Together we take over the robots! Let's get those phones! Don't forget to SHARE your game!", new Vector3(0f, 1f, 0f));
	}
}
