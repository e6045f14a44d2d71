/*
 * Trigger that makes its owning character play its attack animation when a character of a
 * different fraction enters the collider.
 */
using UnityEngine;

public class Saw : MonoBehaviour
{
	public X_CharacterAsset asset;

	void OnTriggerEnter(Collider hit)
	{
		X_CharacterAsset hitCharacter = hit.transform.gameObject.GetComponent<X_CharacterAsset>();
		if(hitCharacter && hitCharacter.fraction != asset.fraction) {
			asset._animation.TriggerAttack();
		}
	}
}
