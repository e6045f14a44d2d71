/*
 * Builds the nineteen steps of the fruit-breaking tutorial: text steps that show a message at a
 * position, asset steps that ask for one asset at a target spot, a step to place three birds, and
 * a step to load them into the slingshot. InitializeSteps creates the array first and then
 * configures each entry by index, so each Initialization call must fit the step type at that
 * index. The two hidden fields are not assigned here.
 */
using UnityEngine;
using UnityEngine.UI;

public class X_Blueprint_FeatherFrenzy : X_Blueprint
{
	[HideInInspector]
	public X_Asset
		slingshotSpecific;

	[HideInInspector]
	public X_Asset
		fruitSpecific;

	public override void InitializeSteps ()
	{
		// Index order here decides which Initialization arguments each step gets below. Inserting
		// a step shifts every later index, so both lists must change together.
		steps = new Step[] {
			// 0
			new StepText (game, this),
			// 1
			new StepText (game, this),
			// 2
			new StepText (game, this),
			// 3
			new StepText (game, this),
			// 4
			new StepAsset (game, this),
			// 5
			new StepText (game, this),
			// 6
			new StepText (game, this),
			// 7
			new StepText (game, this),
			// 8
			new StepAsset (game, this),
			// 9
			new StepAsset (game, this),
			// 10
			new StepAsset (game, this),
			// 11
			new StepAsset (game, this),
			// 12
			new StepText (game, this),
			// 13
			new StepMultipleAssets (game, this),
			// 14
			new StepStackSlingshot (game, this),
			// 15
			new StepText (game, this),
			// 16
			new StepAsset (game, this),
			// 17
			new StepText (game, this),
			// 18
			new StepText (game, this)
		};
		// Text steps take only a message and a position.
		steps [0].Initialization ("Hi, my name is Chirpy! Please CLICK me.", new Vector3 (0, 0, 0));
		steps [1].Initialization ("Welcome to the jungle. Today I need your help.", new Vector3 (0, 0, 0));
		steps [2].Initialization ("Do you see this delicious fruit?", new Vector3 (-0.5f, 0, 0.5f));
		steps [3].Initialization ("We found it here under a palmtree.", new Vector3 (-0.25f, 0, 2.0f));
		// Asset steps also take an asset id, the target position, and a further vector that is
		// zero in every asset step here.
		steps [4].Initialization ("Put up a palmtree in the highlighted area.", new Vector3 (-0.25f, 0, 2.0f), "x_palmtree", new Vector3 (-1f, 0, 1.25f), Vector3.zero);
		steps [5].Initialization ("The problem is that we can't open the fruit. It's too hard.", new Vector3 (0, 0, 0));
		steps [6].Initialization ("Do you help us?", new Vector3 (0, 0, 0));
		steps [7].Initialization ("Great, so let's start constructing a real fruitbreaker now!", new Vector3 (0, 0, 0));
		steps [8].Initialization ("Place a rock here on the ground.", new Vector3 (2.25f, 0, 0.25f), "x_rock", new Vector3 (3f, 0, -0.5f), Vector3.zero);
		steps [9].Initialization ("Good! Now set up the slingshot to aim it towards the rock.", new Vector3 (-1.75f, 0, 0.25f), "x_slingshot", new Vector3 (-2.5f, 0f, -0.5f), Vector3.zero);
		// The rock sits at y 0, this box at y 0.75 and the fruit at y 1.5, all at x 3, z -0.5,
		// forming one tower.
		steps [10].Initialization ("Great. Let's build a tower. Put a wooden box on top of the rock.", new Vector3 (2.25f, 0, 0.25f), "x_wooden_box", new Vector3 (3f, 0.75f, -0.5f), Vector3.zero);
		steps [11].Initialization ("And finally you can place the sweet fruit on top of it.", new Vector3 (1, 0, 0.25f), "x_fruit", new Vector3 (3f, 1.5f, -0.5f), Vector3.zero);
		steps [12].Initialization ("Great. It's time to prepare the slingshot. My friends will help you.", new Vector3 (0, 0, 0));
		// Ids and positions pair by index: the birds go at x -1, 0 and 1, all at z -1.
		string[] ammoAssetIds = new string[] { "x_bird", "x_bird", "x_bird" };
		Vector3[] ammoAssetPositions = new Vector3[] {
			new Vector3 (-1.0f, 0, -1f),
			new Vector3 (0, 0, -1f),
			new Vector3 (1f, 0, -1f)
		};
		// The multiple-asset step takes the paired arrays and a trailing flag set to true.
		steps [13].Initialization ("Place three of my feathered friends here.", new Vector3 (0, 0, 0), ammoAssetIds, ammoAssetPositions, true);
		// Asks for three x_bird loads, matching the three birds placed in step 13.
		steps [14].Initialization ("Now drag the birds into the slingshot to load it.", new Vector3 (0, 0, 0), "x_bird", 3);
		steps [15].Initialization ("Great! The only thing missing now is some TNT.", new Vector3 (0, 0, 0));
		steps [16].Initialization ("Place a box of TNT right here.", new Vector3 (1f, 0, 0f), "x_wooden_tnt_box", new Vector3 (2f, 0, -0.5f), Vector3.zero);
		steps [17].Initialization ("That fruit will crack for sure! You can now PLAY your own game!", new Vector3 (-1.75f, 0, 1.75f));
		steps [18].Initialization ("If you win your game, you can SHARE it with your friends!", new Vector3 (-1.75f, 0, 1.75f));
	}
}
