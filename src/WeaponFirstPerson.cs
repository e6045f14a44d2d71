/*
 * Holds a first-person weapon on the attachedAtHand transform in LateUpdate, after the frame's
 * Update calls. It copies the hand's position, refreshes the character's first-person muzzle
 * positions, and reapplies the hand-relative rotation captured in Initialization. Initialization
 * must run first, because it sets asset and the offsets.
 */
using UnityEngine;

public class WeaponFirstperson : MonoBehaviour
{
	private Game game;

	private X_Asset asset;

	public Transform attachedAtHand;
	private Vector3 positionOffset;
	private Vector3 rotationOffset;

	public void Initialization(Game game, X_Asset asset)
	{
		this.game = game;
		this.asset = asset;

		positionOffset = transform.position - attachedAtHand.transform.position;
		rotationOffset = (Quaternion.Inverse(attachedAtHand.transform.rotation) * transform.rotation).eulerAngles;
	}

	void LateUpdate()
	{
		transform.position = attachedAtHand.transform.position;

		for (int i = 0; asset.characterAsset && i < asset.characterAsset.anatomy.muzzlesFirstperson.Length; i++)
		{
			asset.characterAsset.anatomy.muzzlesFirstpersonPositions[i] = asset.characterAsset.anatomy.muzzlesFirstperson[i].position;
		}

		// Characters with a projectile return here, so the weapon's rotation is left as it is.
		if (asset.characterAsset && asset.characterAsset.projectile)
		{
			return;
		}

		// The offset rotation is composed onto the hand's rotation in the hand's local frame.
		transform.rotation = attachedAtHand.transform.rotation * Quaternion.Euler(rotationOffset);
	}
}
