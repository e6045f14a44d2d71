/*
 * Builds a twelve-step tutorial. Four text steps introduce the scene. Placement steps then set
 * down a stool, two snack boxes, a slingshot chair and three goldfish. A stacking step loads
 * goldfish onto the chair, and three text steps close the tutorial.
 */
using System.Collections;
using UnityEngine;

public class X_Blueprint_CrispyCrackers : X_Blueprint
{
	/// <summary>
	/// Hidden from the Unity inspector; nothing in this class assigns it.
	/// </summary>
	[HideInInspector]
	public X_Asset slingshotChairSpecific;

	public override void InitializeSteps()
	{
		// Each index must keep its Step type, because each Initialization call below passes
		// arguments shaped for that type.
		steps = new Step[12] { new StepText(game, this), new StepText(game, this), new StepText(game, this), new StepText(game, this), new StepAsset(game, this), new StepMultipleAssets(game, this), new StepAsset(game, this), new StepMultipleAssets(game, this), new StepStackSlingshotChair(game, this), new StepText(game, this), new StepText(game, this), new StepText(game, this) };

		steps[0].Initialization("[TEST] Hi, my name is Crispy! :) Please CLICK me.", new Vector3(0, 0, 0));
		steps[1].Initialization("[TEST] I'm not the only one here. Me and my frieds sneaked into the house.", new Vector3(0, 0, 0));
		steps[2].Initialization("[TEST] Unfortunately they have been caught and packed in this snack boxes here :(", new Vector3(2.5f, 0, 2.5f));
		steps[3].Initialization("[TEST] Let's crack those boxes open to free my friends!", new Vector3(0, 0, 0));
		// The first vector is the ambassador position, followed by the asset name and two vectors.
		// The last vector is zero here and (0, -155, 0) for the chair.
		steps[4].Initialization("[TEST] Place the stool.", new Vector3(-0.25f, 0, 1.25f), "x_stool", new Vector3(-1.5f, 0, 1.25f), Vector3.zero);

		// Names and positions are parallel arrays matched by index. The first box, at (-1.5, 0.5,
		// 1.25), shares the stool's x and z and is raised 0.5.
		string[] moreAssetNames = { "x_snackbox", "x_snackbox" };
		Vector3[] moreAssetPositions = { new Vector3(-1.5f, 0.5f, 1.25f), new Vector3(-4.0f, 1.75f, 2.4f) };
		steps[5].Initialization("[TEST] Place the snackboxes.", new Vector3(-0.25f, 0.0f, 1.25f), moreAssetNames, moreAssetPositions, true);
		steps[6].Initialization("[TEST] Place the chair with the slingshot.", new Vector3(1.0f, 0, 1.25f), "x_slingshotchair", new Vector3(1.75f, 0, -0.25f), new Vector3(0, -155, 0));

		string[] moreAssetNames2 = { "x_goldfish", "x_goldfish", "x_goldfish" };
		// Each goldfish steps +0.5 on x and -0.25 on z from the one before it.
		Vector3[] moreAssetPositions2 = { new Vector3(0.5f, 0, -0.5f), new Vector3(1.0f, 0, -0.75f), new Vector3(1.5f, 0, -1.0f) };
		steps[7].Initialization("[TEST] Place some friends.", new Vector3(0, 0, -0.25f), moreAssetNames2, moreAssetPositions2, true);
		// The count of 3 matches the three goldfish placed in step 7.
		steps[8].Initialization("[TEST] Stack the slingshot with my friends.", new Vector3(0, 0, -0.25f), "x_goldfish", 3);
		steps[9].Initialization("[TEST] Thanks for helping us! Play the game to rescue my friends.", new Vector3(-0.25f, 0, 1.25f));
		steps[10].Initialization("[TEST] Feel free to unleash more of us and to redesign the room.", new Vector3(-0.25f, 0, 1.25f));
		steps[11].Initialization("[TEST] You can also share your game with your friends. Have fun!", new Vector3(-0.25f, 0, 1.25f));
	}
}
