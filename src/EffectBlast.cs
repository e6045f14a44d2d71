/*
 * Destroys its own GameObject five seconds after Remove starts the coroutine.
 */
using UnityEngine;
using System.Collections;

public class EffectBlast : MonoBehaviour
{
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
