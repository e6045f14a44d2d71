/*
 * Spawns the projectile model as a child and launches from the attacker's body center. Each frame
 * it re-reads the target's body center, steers and moves through the rigidbody, and impacts only
 * on touching its target. It destroys itself when the target is null.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class ProjectileAttack : Attack {

	public float speed = 5;
	public GameObject projectilePrefab;
	protected Rigidbody rb;
	protected float initialDistance;
	public AudioSource launchSource;
	public float maxRotationLerp = 2;

	protected Vector3 targetPoint;

	public List<AudioClip> launchClips = new List<AudioClip>();

	protected GameObject projectile;

	public override void Initialization(X_Attack attack, X_Asset target, float damage, float duration) {
		base.Initialization(attack, target, damage, duration);

		projectile = Instantiate(projectilePrefab, transform.position, Quaternion.identity);
		projectile.transform.parent = transform;
		transform.position = attack.asset.anatomy.bodyCenter.transform.position;
		// Assigning forward normalizes the vector, so the halving only affects the Vector3.up
		// term's weight; the launch tilts upward.
		transform.forward = (target.transform.position - attack.transform.position + Vector3.up) / 2;

		// Keeps the attack from colliding with its own shooter at spawn.
		Physics.IgnoreCollision(GetComponent<Collider>(), attack.asset._collider);

		rb = GetComponent<Rigidbody>();

		// Baseline for the steering ramp in Update; ArrowAttack also derives its flight duration
		// from it.
		initialDistance = Vector3.Distance(attack.transform.position, target.transform.position);
		PlayLaunchSound();
	}

	private void Update() {
		if (null != target) {
			targetPoint = target.anatomy.bodyCenter.transform.position;
		} else {
			Destroy(gameObject);
			return;
		}

		float distance = Vector3.Distance(transform.position, targetPoint);
		// Roughly 0 at launch and rising to 1 at the target; squaring makes steering weak early
		// and strong late, e.g. halfway with maxRotationLerp 2 gives 2 × 0.5 × 0.5 = 0.5.
		float percentage = (initialDistance - distance) / initialDistance;
		float rotationSpeed = maxRotationLerp * percentage * percentage;
		// Beyond 5 units it turns gradually toward the target; closer in it moves straight at the
		// body center so it cannot circle.
		if (distance > 5) {
			transform.forward = Vector3.Lerp(transform.forward, targetPoint - transform.position, rotationSpeed);
			rb.MovePosition(transform.position + transform.forward * speed * Time.deltaTime);
		} else {
			rb.MovePosition(Vector3.MoveTowards(transform.position, target.anatomy.bodyCenter.transform.position, speed * Time.deltaTime));
		}
	}

	void OnCollisionEnter(Collision collision) {
		// Collisions with anything but the target are ignored.
		if (collision.gameObject.Equals(target.gameObject)) {
			X_Asset hitAsset = collision.gameObject.GetComponent<X_Asset>();
			Impact(hitAsset);
		}
	}

	private void PlayLaunchSound() {
		// The integer Random.Range excludes its upper bound, so any clip in the list can be
		// picked.
		launchSource.clip = launchClips[Random.Range(0, launchClips.Count)];
		launchSource.Play ();
	}
}
