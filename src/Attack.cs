/*
 * Base for spawned attack objects that carry the attacker, target, damage and duration set by
 * Initialization. Impact pushes the target away, damages it and plays the attacker's sound, then
 * destroys this object.
 */
using UnityEngine;

public abstract class Attack : MonoBehaviour {

	public X_Attack attack;

	public X_Asset target;

	public float damage;

	public float duration;

    /// <summary>
    /// X_Attack copies this into its own cooldown after spawning the attack prefab.
    /// </summary>
    public float cooldown = 2f;

	public virtual void Initialization(X_Attack attack, X_Asset target, float damage, float duration) {
		this.attack = attack;
		this.target = target;
		this.damage = damage;
		this.duration = duration;
	}

	protected void Impact(X_Asset currentTarget) {
		// The target could have been destroyed due to another attack
		if (currentTarget) {
			currentTarget._rigidbody.AddForce((currentTarget.transform.position - this.transform.position).normalized * 4, ForceMode.Impulse);
			currentTarget.TakeDamage(damage, "none", null);
            attack.asset._audio.PlaySound ("Attack");
		}
		// Runs even when the target is gone, so the attack object never outlives its impact.
		Destroy(this.gameObject);
	}
}
