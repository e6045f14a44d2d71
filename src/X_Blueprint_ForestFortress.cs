/*
 * Builds the twenty steps of the forest-fortress tutorial: text steps, single-asset steps, two
 * steps that place groups of assets from paired id and position arrays, and four altar steps that
 * each ask for one creature to be dragged in. InitializeSteps creates the array first and then
 * configures each entry by index, so each Initialization call must fit the step type at that
 * index. altarSpecific is hidden from the inspector and is not assigned here.
 */
using UnityEngine;
using UnityEngine.UI;

public class X_Blueprint_ForestFortress : X_Blueprint
{
	[HideInInspector]
	public X_Asset
		altarSpecific;

	public override void InitializeSteps ()
	{
		// Index order here decides which Initialization arguments each step gets below, so
		// inserting a step means renumbering every later call.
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
			new StepMultipleAssets (game, this),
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
			new StepText (game, this),
			// 12
			new StepAsset (game, this),
			// 13
			new StepMultipleAssets (game, this),
			// 14
			new StepStackAltar (game, this),
			// 15
			new StepStackAltar (game, this),
			// 16
			new StepStackAltar (game, this),
			// 17
			new StepStackAltar (game, this),
			// 18
			new StepText (game, this),
			// 19
			new StepText (game, this)
		};
		steps [0].Initialization ("Hello dear traveller! Please CLICK me!", new Vector3 (0, 0, 0));
		steps [1].Initialization ("My name is Lord Kevin, I'm the king of the forest empire.", new Vector3 (0, 0, 0));
		steps [2].Initialization ("This place used to be an aspiring human castle, but...", new Vector3 (0, 0, 0));
		steps [3].Initialization ("... it has been torn down by the nasty forest creatures.", new Vector3 (0, 0, 0));
		// Ids and positions pair by index: one barricade at x -5 and two at x -8, at z -3 and 3.
		string[] ammoAssetIds = new string[] { "x_barricade", "x_barricade", "x_barricade" };
		Vector3[] ammoAssetPositions = new Vector3[] {
			new Vector3 (-5, 0, 0),
			new Vector3 (-8, 0, -3),
			new Vector3 (-8, 0, 3)
		};
		steps [4].Initialization ("Would you be kind enough to rebuild three barricades?", new Vector3 (-7, 0, 0), ammoAssetIds, ammoAssetPositions, true);
		steps [5].Initialization ("Thank you. That helps at first.", new Vector3 (-7, 0, 0));
		steps [6].Initialization ("We should rebuild our fortress together!", new Vector3 (-7, 0, 0));
		steps [7].Initialization ("And defend it from the forest creatures for ever!", new Vector3 (-7, 0, 0));
		// Asset steps take a message, a position, an asset id, a target position and a further
		// vector that is zero in every asset step here.
		steps [8].Initialization ("Let's close this side of the wall, so we don't get surprised by them.", new Vector3 (0, 0, 5), "x_stonewallelement", new Vector3 (0.8f, 0, 7.5f), Vector3.zero);
		steps [9].Initialization ("This territory is ours! Place a banner right here. This is the item we have to defend in order to win.", new Vector3 (-8.5f, 0, 0), "x_banner", new Vector3 (-10, 0, 0), Vector3.zero);
		steps [10].Initialization ("With this tower we can finally protect ourselves.", new Vector3 (-11.5f, 0, 0), "x_tower_lightning", new Vector3 (-14, 0, 0), Vector3.zero);
		steps [11].Initialization ("Let's scout the forest. Follow me!", new Vector3 (-2, 0, 0));
		steps [12].Initialization ("They are starting to summon. This here is their altar.", new Vector3 (14.75f, 0, 2), "x_altar", new Vector3 (14.75f, 0, 0), Vector3.zero);
		// New arrays are assigned rather than writing into the old ones, which were already passed
		// to step 4 and could be changed if that step keeps the references.
		ammoAssetIds = new string[] { "x_bat", "x_wolf", "x_evilmushroom", "x_treantguard_blue" };
		ammoAssetPositions = new Vector3[] {
				new Vector3 (8, 0, -0.25f),
				new Vector3 (11.25f, 0, 0),
				new Vector3 (9.75f, 0, -1.5f),
				new Vector3 (9.5f, 0, 1.5f)
		};
		// Places the bat, wolf, mushroom and treant at their paired positions near the altar at x
		// 14.75.
		steps [13].Initialization ("There is already a horde here. Place those creatures.", new Vector3 (12.25f, 0, 2), ammoAssetIds, ammoAssetPositions, true);
		// Steps 14 to 17 each ask for one creature, count 1, in the same order as the horde placed
		// in step 13.
		steps [14].Initialization ("Now drag the BAT in the altar.", new Vector3 (12.25f, 0, 2), "x_bat", 1);
		steps [15].Initialization ("Now drag the WOLF in the altar.", new Vector3 (12.25f, 0, 2), "x_wolf", 1);
		steps [16].Initialization ("Now drag the MUSHROOM in the altar.", new Vector3 (12.25f, 0, 2), "x_evilmushroom", 1);
		steps [17].Initialization ("Now drag the TREANT in the altar.", new Vector3 (12.25f, 0, 2), "x_treantguard_blue", 1);
		steps [18].Initialization ("Thank you for your help! But defend the flag at any price!", new Vector3 (-2, 0, 0));
		steps [19].Initialization ("Lightning bolt ahead! Press the PLAY button to start and SHARE after you won.", new Vector3 (-2, 0, 0));
	}
}
