using UnityEngine;
using System;

/// <summary>
/// A pooled shot that flies along its local -Z axis and goes back to its pool on a hit, on timeout
/// or after a set distance.
/// </summary>
public class Projectile : MonoBehaviour {

	private Game game;

	public float removeAfterTime = 5.0f;

	public float removeAfterDistance = 10;

	public float attackPower;

	public float speed;

	private X_CharacterAsset characterAsset;

	private ProjectilePool projectilePool;

	public float force = 2000;

	private Vector3 startScale;

	private float startTime;

	private float currentDistance;

	public SoundBundle[] soundBundles;

	/// <summary>
	/// Called once when the pool creates the instance; the scale read here is the base that later
	/// scale multipliers apply to.
	/// </summary>
	public void Initialization (Game game, ProjectilePool projectilePool) {
		this.game = game;
		this.projectilePool = projectilePool;
		startScale = this.transform.localScale;
	}

	public void InitProjectile (Vector3 startPos, float scaleMultiplier, X_CharacterAsset characterAsset, Transform target = null) {
		// Scaling from the stored start scale keeps reuse from compounding earlier multipliers.
		transform.localScale = startScale * scaleMultiplier;
		this.characterAsset = characterAsset;
		transform.position = startPos;
		if (target != null) {
			transform.LookAt(target.position);
			// The shot travels along local -Z, so after LookAt it is turned 180 degrees to face
			// the target.
			transform.rotation *= Quaternion.Euler(0f, 180f, 0f);
		} else if (characterAsset._animation.modelFirstperson && characterAsset._animation.modelFirstperson.gameObject.activeSelf) {
			transform.rotation = characterAsset._animation.modelFirstperson.weapon.transform.rotation;
		} else {
			transform.rotation = characterAsset.face.rotation;
		}
		Collider collider = GetComponent<Collider>();
		float colliderRadius = 0f;
		if (collider) {
			Vector3 extents = collider.bounds.extents;
			colliderRadius = Mathf.Max(Mathf.Max(extents.x, extents.y), extents.z);
		}
		startTime = Time.time;
		currentDistance = 0f;
		characterAsset._audio.PlaySound ("shoot", soundBundles);
	}

	public virtual void Update () {
		// The 40 factor scales speed into units per second; the negative sign matches the -Z
		// travel direction.
		float travelWay = -speed * 40 * Time.deltaTime;
		transform.Translate(0, 0, travelWay);

		currentDistance += Mathf.Abs(travelWay);
		// Pool projectile if more than a certain amount of time has passed
		if (Time.time - startTime > removeAfterTime || currentDistance > removeAfterDistance) {
			projectilePool.AddObjectToPool(this);
		}
	}

	/* Handles actions that occur when the projectile hits the passed asset.
	 * Apply damage and remove self.
	 */
	public virtual void HitAsset (X_Asset hitAsset) {
		// Calculate damage based on this asset's attack and the projectile attack power.
		float dmg = (attackPower + characterAsset.attackPower) / 2;
		hitAsset._audio.PlaySound("getattacked");
		hitAsset.TakeDamage(dmg, "none", characterAsset);

		// Apply force
		if(!hitAsset.invincible)
			hitAsset._rigidbody.AddForce(Vector3.Normalize(transform.TransformDirection(0, 0, -1)) * dmg * force);

		// Remove self
		projectilePool.AddObjectToPool(this);
		characterAsset._audio.PlaySound("impact", soundBundles);
	}

	/* Handles what happens when the projectile collides with another object. */
	private void OnTriggerEnter(Collider hit) {
		X_Asset hitAsset = hit.transform.GetComponent<X_Asset>();
		// Check if the collider has an X_Asset script for the asset Component
        if (hitAsset && hitAsset != characterAsset) {
            HitAsset(hitAsset);
        }
	}
}
