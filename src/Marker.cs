/*
 * Pulses the object's scale between 1 and 1.5 once per second. At 0.75 s, PingPong returns 0.25,
 * which gives a scale of 1.25.
 */
using UnityEngine;

public class Marker : MonoBehaviour {

	void Update () {
		transform.localScale = Vector3.one * (Mathf.PingPong (Time.time, 0.5f) + 1);
	}
}
