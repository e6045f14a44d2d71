/*
 * Kills its asset when it falls below y = -5 or runs out of hitpoints, then removes it after
 * DESPAWN_TIME seconds. Loop runs both checks on each tick, and a snapshot restore brings the
 * asset back alive.
 */
using UnityEngine;

public class X_Die : X_Power {
	/// <summary>
	/// Static, so a single value in seconds is shared by every instance.
	/// </summary>
	public static float DESPAWN_TIME = 15;
	
	private float despawnTime;

	public override void OnRestoreSnapshot() {
		base.OnRestoreSnapshot();
		SetAlive();
	}

	public override void Recycle ()
	{
		base.Recycle ();
	}
	
	public override void Loop() {
		base.Loop();
		CheckDead ();
		CheckDespawn ();
	}
	
	public override void DoPower() {
		Die ();
	}

	private void CheckDead () {
		if (transform.position.y < -5) {
			Die ();
		}
		if (asset.hitpoints <= 0) {
			Die ();
		}
	}

	private void SetAlive() {
		asset._collider.enabled = true;
		asset._rigidbody.isKinematic = !asset.moveable;
		asset.isDead = false;
		despawnTime = DESPAWN_TIME;
	}

	protected void Die () {
		// Repeated calls, such as both checks firing in one tick, act only once.
		if (asset.isDead) {
			return;
		}

		asset.isDead = true;
		asset._audio.PlaySound ("Die");
		
		// Uses the dead model if one is set, otherwise a "die" animation if one exists, otherwise
		// Kill.
		if (asset._animation.modelDead) {
			asset._animation.PlayAnimation("idle");
			asset._animation.SwitchModel(asset._animation.modelDead);
		} else {
			if (asset._animation.HasParameter ("die")) {
				asset._animation.PlayAnimation("die");
			} else {
				asset.Kill ();
			}
		}
		
		asset._collider.enabled = false;
		asset._rigidbody.isKinematic = true;

		asset.OnDead();
		despawnTime = DESPAWN_TIME;
	}
	
	public void CheckDespawn() {
		if (!asset.isDead) {
			return;
		}

		// Counts down only while dead; SetAlive resets the timer on restore.
		despawnTime -= Time.deltaTime;
		if (despawnTime <= 0) {
			game.assets.RemoveAsset(asset);
		}
	}
}
