/*
 * Defines a twelve-step guided scenario for the X_Blueprint base: it starts the ambassador at the
 * world origin and fills the inherited steps array with text, single-asset, multi-asset and portal
 * steps. Construction and configuration run as two passes, so every slot exists before any
 * Initialization call. Each step's Initialization overload must match its concrete type, since the
 * argument shapes differ per type.
 */
using UnityEngine;

public class X_Blueprint_AlienInvasion : X_Blueprint {

	public X_Asset altarSpecific;


	/// <summary>
	/// Ambassador spawn point is the world origin for this scenario.
	/// </summary>
	public override Vector3 AmbassadorStartPosition ()
	{
		return new Vector3(0, 0,0);
	}

	/// <summary>
	/// Steps are created first and configured afterwards; swapping a slot's type means changing its
	/// Initialization arguments to that type's overload.
	/// </summary>
	public override void InitializeSteps()
	{
		steps = new Step[12];

		steps[ 0] = new StepText(game, this);
		steps[ 1] = new StepText(game, this);
		steps[ 2] = new StepAsset(game, this);
		steps[ 3] = new StepMultipleAssets(game, this);
		steps[ 4] = new StepText(game, this);
		steps[ 5] = new StepAsset(game, this);
		steps[ 6] = new StepMultipleAssets(game, this);
		steps[ 7] = new StepStackPortal(game, this);
		steps[ 8] = new StepStackPortal(game, this);
		steps[ 9] = new StepStackPortal(game, this);
		steps[10] = new StepText(game, this);
		steps[11] = new StepText(game, this);

		steps[ 0].Initialization("Hi there! I'm Neo and I just discovered this planet!", new Vector3(  0, 0, 0));
		steps[ 1].Initialization("My mission here is to recover the crystals from this planet, but the aliens attack and stop me.", new Vector3(  0, 0, 0));
		steps[ 2].Initialization("First, let's build the rocket. To win the game, we have to protect it at all costs!", new Vector3(  -4, 0, 0), "x_rocket", new Vector3(  -6, 0, -2), Vector3.zero);
		// Three slugs pair with three positions, so the arrays must stay the same length.
		steps[ 3].Initialization("Secondly, I need some automatic shooting turrets to protect it better.", Vector3.zero, new string[]{ "x_shooting_turret", "x_shooting_turret", "x_shooting_turret" }, new Vector3[]{new Vector3(  1, 0, -3.5f), new Vector3(  5, 0, 3.5f), new Vector3(  3, 0, 0)}, true );
		steps[ 4].Initialization("Let's scout the planet. This planet is called Arana. Follow me!", new Vector3(  0, 0, 0));
		steps[ 5].Initialization("The aliens are starting to summon. This here is their portal. Let's build it.", new Vector3(  20, 0, 0), "x_portal_1", new Vector3(  24, 0, 0), Vector3.zero);
		steps[ 6].Initialization("There is already a horde of alien monsters here. Place those creatures.", new Vector3(20, 0, 0), new string[]{ "x_ant", "x_ghost", "x_crab" }, new Vector3[]{new Vector3(  20, 0, -4), new Vector3(  17, 0, -1), new Vector3(  14, 0,  2)}, true );
		// Slugs in steps 7 to 9 match the creatures placed in step 6, each with a count of 1.
		steps[ 7].Initialization("Now drag the ANT MONSTER into the portal.", new Vector3(20, 0, 0), "x_ant", 1);
		steps[ 8].Initialization("Now drag the GHOST MONSTER into the portal.", new Vector3(20, 0, 0), "x_ghost", 1);
		steps[ 9].Initialization("Now drag the CRAB MONSTER into the portal.", new Vector3(20, 0, 0), "x_crab", 1);
		steps[10].Initialization("Thank you for your help! Now we should take care of the aliens. Give them hell! ", new Vector3(  0, 0, 0));
		steps[11].Initialization("Hi there! I'm Neo and I just discovered this planet!", new Vector3(  0, 0, 0));
	}
}
