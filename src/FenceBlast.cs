/*
 * Scatters this object's direct children when it starts. Each child needs a Rigidbody and a
 * BoxCollider. Each body gets a push and a random spin while its collider is off. A coroutine then
 * turns the colliders back on, and later it makes the bodies kinematic.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FenceBlast : MonoBehaviour
{
	public float rigidbodyActivateTime;
	public float RigidbodyResetTime = 3;
	public float BlastForce = 20;

	private List<Rigidbody> fencePieces = new List<Rigidbody> ();
	private List<BoxCollider> fencePiecesColliders = new List<BoxCollider> ();

	private void Start ()
	{
		foreach (Transform child in transform) {
			fencePieces.Add (child.GetComponent<Rigidbody> ());
			fencePiecesColliders.Add (child.GetComponent<BoxCollider> ());
		}

		foreach (Rigidbody rb in fencePieces) {
			rb.gameObject.GetComponent<BoxCollider> ().enabled = false;
			// Radius 0 applies the full force at any distance. The force is a random float from 5
			// to BlastForce.
			rb.AddExplosionForce (Random.Range (5, BlastForce), transform.position, 0);
			rb.AddTorque (new Vector3 (Random.Range (5, BlastForce), Random.Range (5, BlastForce), Random.Range (5, BlastForce)));
		}

		StartCoroutine (ResetRigidbodies ());
	}

	private IEnumerator ResetRigidbodies ()
	{
		yield return new WaitForSeconds (rigidbodyActivateTime);

		foreach (BoxCollider bc in fencePiecesColliders) {
			bc.enabled = true;
		}

		yield return new WaitForSeconds (RigidbodyResetTime);

		foreach (Rigidbody rb in fencePieces) {
			rb.isKinematic = true;
		}
	}
}
