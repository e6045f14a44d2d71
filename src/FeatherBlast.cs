/*
 * Pushes every rigidbody asset away from this position with random torque, tints child particles
 * with the given asset's main colour, and destroys itself after five seconds. Everything happens
 * in the single Initialization call.
 */
using UnityEngine;
using System.Collections;

public class FeatherBlast : MonoBehaviour
{

	ParticleSystem[] particles;
	X_Asset asset;
	public float force = 600f;
	public float torque = 8f;
	public float radius = 0.1f;

	#region references

	Game game;

	#endregion

	public void Initialization (Game game, X_Asset asset)
	{
		this.game = game;
		this.asset = asset;

		
		foreach (X_Asset e in game.assets.assets) {
			
			if (e._rigidbody != null) {
				{
					// With the default radius of 0.1, only rigidbodies within 0.1 units receive
					// the push, but torque is applied to every one.
					e._rigidbody.AddExplosionForce (force, transform.position, radius, 1.9f);
					e._rigidbody.AddRelativeTorque (Random.Range (-torque, torque), Random.Range (-torque, torque), Random.Range (-torque, torque)); 
				}
			}
		}


		particles = GetComponentsInChildren<ParticleSystem> ();
		foreach (ParticleSystem e in particles) {
			e.startColor = asset.mainColor;
		}
		Remove ();
	}

	public void Remove ()
	{
		StartCoroutine ("RemoveRoutine");
	}
	
	IEnumerator RemoveRoutine ()
	{
		yield return new WaitForSeconds (5);
		Destroy (gameObject);
	}
}
