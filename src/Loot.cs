using System;

/**
 * Defines what gets given to the player from a crafting table based on its current health.
 */
[Serializable]
public class Loot
{
	public string itemSlug = "";
	/// <summary>
	/// When true, amount is scaled by the crafting table's current health.
	/// </summary>
	public bool multiplyAmountWithAssetHealth = false;
	/// <summary>
	/// Base count given before any health scaling.
	/// </summary>
	public int amount = 1;
	//Takes directional strength and multiplies explosionforce with directional strength.
	public float multiplyExplosionForce = 1;
}
