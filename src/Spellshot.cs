using UnityEngine;

public class Spellshot : MonoBehaviour {

	public float rotationSpeed;

	// Update is called once per frame
	void Update () {
		// Turns rotationSpeed degrees per frame around local Z, so spin speed follows frame rate.
		transform.Rotate(0f, 0f, rotationSpeed);
	}
}
