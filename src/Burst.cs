using UnityEngine;
using System.Collections;

public class Burst : MonoBehaviour
{
	#region references	

	Game game;
	X_Power callingPower;

	#endregion

	ParticleSystem[] particleSystems;

	#region properties

	float force = 1000f;
	float torque = 10f;

	#endregion

	public void Initialization (Game game, X_Power callingPower)
	{
		this.game = game;
		this.callingPower = callingPower;

		particleSystems = GetComponentsInChildren<ParticleSystem> ();
	}

	public void DoBurst ()
	{
		// Raised 0.05 above the asset's position.
		transform.position = callingPower.asset.transform.position + new Vector3 (0, 0.05f, 0);

		// particles
		foreach (ParticleSystem e in particleSystems) {
			e.Play ();
		}

		// Started by name so they can also be stopped by name.
		StartCoroutine ("DestroyAfterwards");
		StartCoroutine ("FadeLight");
	}

	IEnumerator FadeLight ()
	{
		float counter = 0;
		while (counter < 1) {
			counter += Time.deltaTime * 3;
			yield return null;
		}
	}

	/// <summary>
	/// Runs for at most 50 s of game time. Forcing elapsed to 50 ends the loop early once the GUI
	/// leaves the Game state, so the burst is cleared when play stops.
	/// </summary>
	IEnumerator DestroyAfterwards ()
	{
		float elapsed = 0;
		while (elapsed < 50) {
			elapsed += Time.deltaTime;
			if (game.gui.guiState != GuiState.play) {
				elapsed = 50;
			}
			yield return 0;
		}
		foreach (ParticleSystem e in particleSystems) {
			e.Stop ();
		}
		// Destroying this object also removes its child particle systems.
		Destroy (gameObject);
	}
}
