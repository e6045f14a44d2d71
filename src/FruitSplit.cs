/*
 * Flings each assigned piece outward from this position on start.
 */
using UnityEngine;

public class FruitSplit : MonoBehaviour {

	public Rigidbody[] pieces;

	void Start () {
		foreach (Rigidbody e in pieces) {
			e.AddExplosionForce (170, transform.position, 1.7f);
		}
	}
}
