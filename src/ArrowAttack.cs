using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class ArrowAttack : ProjectileAttack {

	private Vector3 origin;
	private float progress;

	public override void Initialization(X_Attack attack, X_Asset target, float damage, float duration) {
		base.Initialization(attack, target, damage, duration);

		// The aim point is fixed at launch, so the arc does not follow a target that moves later.
		targetPoint = target.anatomy.bodyCenter.transform.position;
		origin = transform.position;

		// Flight time follows distance, e.g. 10 units at speed 5 gives 2 seconds.
		this.duration = initialDistance / speed;

		attack.asset._animation.Attack();
	}

	private void Update() {
		// PerSecond because this value is used in the 0 1 range for the progress lerp.
		float perSecond = 1f / duration;
		if (progress < 1 && projectile) {
			progress += perSecond * Time.deltaTime;
			// Gives a parabola that is 0 at both ends and peaks at 0.75 when progress is 0.5.
			float height = (progress - Mathf.Pow(progress, 2)) * 3f;
			float heightNextFrame = (progress + 0.1f - Mathf.Pow(progress + 0.1f, 2)) * 3f;

			transform.position = Vector3.Lerp(origin, targetPoint, progress) + new Vector3(0, height, 0);

			// Slightly interpolate the gravity making the arrow adapt to the opponents movement
			if (progress < 0.9f) {
				transform.LookAt (Vector3.Lerp (origin, targetPoint, progress + 0.1f) + new Vector3 (0, heightNextFrame, 0));
			}
		}
	}
}
