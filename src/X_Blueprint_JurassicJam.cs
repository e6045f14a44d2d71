/*
 * Defines a ten-step guided sequence. InitializeSteps fills steps with text steps, plus asset
 * steps at indices 3, 5 and 7, then configures each step in index order.
 */
using UnityEngine;

public class X_Blueprint_JurassicJam : X_Blueprint{
	/// <summary>
	/// Text steps get a message and a vector. Asset steps get a message, a vector, a string key and
	/// two more vectors. Keep the array entries and the Initialization lines in the same order.
	/// </summary>
	public override void InitializeSteps()
	{
		// Instance new Step Objects
		steps = new Step[] {
			new StepText(game, this),
			new StepText(game, this),
			new StepText(game, this),
			new StepAsset(game, this),
			new StepText(game, this),
			new StepAsset(game, this),
			new StepText(game, this),
			new StepAsset(game, this),
			new StepText(game, this),
			new StepText(game, this)
		};

		// Setup up the Step Objects with their Properties
		steps[0].Initialization("Hi! My name is Harrison Jones!", new Vector3(0, 0, 0));
		steps[1].Initialization("My mission today is to find and collect all the eggs from the raptors, do you want to help me?", new Vector3(0, 0, 0));
		steps[2].Initialization("Of course, you see the raptors to my left side protecting their egg, right?", new Vector3(0, 0, 0));
		steps[3].Initialization("Lets create us an dinosaur to distract them", new Vector3(0f, 0f, -3f), "x_dino_parasaurolophus", new Vector3(-3.5f, 0f, -4.5f), Vector3.zero);
		steps[4].Initialization("Hmm... They dont react to him, I have to kill the raptors with my sharpened knife to get the egg", new Vector3(0,0,0));
		steps[5].Initialization("A medipack could help me in that fight, lets create one", new Vector3(0f, 0f, -1.5f), "x_medipack", new Vector3(0, 0, -3), Vector3.zero);
		steps[6].Initialization("Do not worry, there are much more dangerous dinosaurs out there!", new Vector3(0f, 0f, -1.5f));
		steps[7].Initialization("Anyways, lets build us my brand new red Jeep, it will help me to find all the other hidden eggs", new Vector3(4.5f, 0f, 0f), "x_jeep_red", new Vector3(3, 0, -2), new Vector3(0, 135, 0));
		// Indices 8 and 9 carry the same message and the same vector.
		steps[8].Initialization("I need to find all dinosaur eggs!", new Vector3(0, 0, 0));
		steps[9].Initialization("I need to find all dinosaur eggs!", new Vector3(0, 0, 0));
	}


}
