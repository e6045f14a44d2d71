/*
 * Makes a feather tumble with a random start rotation and spin, sink slowly and shrink each frame
 * until its x scale goes negative, then destroy itself.
 */
using UnityEngine;

public class Feather : MonoBehaviour
{
	float spinX;
	float spinY;
	float spinZ;

	public Material mat { get; set; }

	void Start ()
	{
		transform.eulerAngles += new Vector3 (Random.Range (0, 360), Random.Range (0, 360), Random.Range (0, 360));

		spinX = Random.Range (-1.0f, 1.0f) * 2.0f;
		spinY = Random.Range (-1.0f, 1.0f) * 2.0f;
		spinZ = Random.Range (-1.0f, 1.0f) * 2.0f;
	}

	void Update ()
	{
		transform.position += new Vector3 (0, -0.1f * Time.deltaTime, 0);
		transform.localScale -= new Vector3 (0.001f, 0.001f, 0.001f);
		if (transform.localScale.x < 0) {
			Destroy (gameObject);
		}
		transform.Rotate (spinX, spinY, spinZ);
	}
}
