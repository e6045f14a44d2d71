using UnityEngine;
using System.Collections;

public class LaserShot : MonoBehaviour
{
	/// <summary>
	/// Seconds before the shot destroys itself.
	/// </summary>
	private float lifetime = 2;

	// Use this for initialization
	void Start ()
	{
		StartCoroutine(DeleteLight());
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Moves a fixed 7 units along local negative x per frame, so its speed depends on frame
		// rate.
		transform.Translate(-7, 0, 0);
		lifetime -= Time.deltaTime;
		// After about two seconds of frames the whole shot object is removed.
		if (lifetime < 0)
		{
			Destroy(gameObject);
		}
	}

	void OnCollisionenter(Collision hit)
	{
		print(hit.transform.gameObject.name);
	}

	private IEnumerator DeleteLight()
	{
		// Lets the spotlight render for one frame before it is removed.
		yield return new WaitForEndOfFrame();

		// destroy spotlight, no longer needed
		Destroy(GetComponentInChildren<Light>());
	}
}
