/*
 * Plays an explosion at a power's asset, kills that asset, then damages and pushes every asset in
 * range when the source asset has a rigidbody. Initialization must run before Explode, since it
 * caches the game, the asset, the light's starting intensity and the child particle systems. Two
 * coroutines finish the effect: the light fades and the object destroys itself.
 */
using UnityEngine;
using System.Collections;

public class Explosion : MonoBehaviour
{
	#region references

	Game game;
	public Light light;
	ParticleSystem[] particleSystems;

	#endregion

	#region properties	

	public float initialLightIntensity = 5;
	/// <summary>
	/// Scales force, radius and torque. If SetSize is never called it stays 0, so damage still
	/// applies but no force or torque does.
	/// </summary>
	float sizeMultiplier;

	#endregion

	#region references

	X_Asset asset;

	#endregion

	public void Initialization (Game game, X_Power power)
	{
		this.game = game;
		this.asset = power.asset;

		// Replaces any inspector value with the light's real intensity, which FadeLight then lerps
		// down from.
		initialLightIntensity = light.intensity;
		particleSystems = GetComponentsInChildren<ParticleSystem> ();
	
	}

	public void SetSize (float sizeMultiplier)
	{
		this.sizeMultiplier = sizeMultiplier;
	}

	public void Explode (float force, float torque, float radius, float damage)
	{

		// position
		transform.position = asset.transform.position + new Vector3 (0, 0.05f, 0);

		// destroy parent
		asset.Kill ();


		// particles
		foreach (ParticleSystem e in particleSystems) {
			e.Play ();
		}
		
		
		StartCoroutine ("DestroyAfterwards");
		StartCoroutine ("FadeLight");
		
		
		
		// autoimmunity doesnt matter
		foreach (X_Asset e in game.assets.assets) {
			
			if (asset._rigidbody != null) {
				float distance = Vector3.Distance (e.transform.position, asset.transform.position);
				// Distance is measured from the killed asset, so its own position still counts.
				if (distance < radius) {
					float damagePower = damage;
					e.TakeDamage (damagePower, "none", null);
					if (e.GetComponent<CharacterController> () == null && !e.invincible && e._rigidbody) {
						e._rigidbody.AddExplosionForce (force * sizeMultiplier, e.transform.position, radius * sizeMultiplier, 1.9f);
						e._rigidbody.AddRelativeTorque (Random.Range (-torque, torque) * sizeMultiplier, Random.Range (-torque, torque) * sizeMultiplier, Random.Range (-torque, torque) * sizeMultiplier); 
					}
				}
			}
		}
	}

	IEnumerator FadeLight ()
	{
		float counter = 0;
		while (counter < 1) {
			// Counter grows by 3 times deltaTime, so the fade lasts about a third of a second; at
			// counter 0.5 the intensity is half the start.
			light.intensity = Mathf.Lerp (initialLightIntensity, 0, counter);
			counter += Time.deltaTime * 3;
			yield return null;
		}
		light.intensity = 0;
	}

	IEnumerator DestroyAfterwards ()
	{
		yield return new WaitForSeconds (1.5f);
		foreach (ParticleSystem e in particleSystems) {
			e.Stop ();
		}
		Destroy (gameObject);
	}
}
