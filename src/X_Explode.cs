/*
 * Blows up its asset once, when DoPower runs, when hitpoints reach zero, or when a hard impact
 * lands while the asset is not stacked. It shows a prepared explosion, awards 50 points and kills
 * the asset.
 */
using UnityEngine;

public class X_Explode : X_Power {
	public Explosion explosionPrefab;

	public float force = 1000.0f;
	public float torque = 10.0f;
	public float radius = 5.0f;
	public float damage = 100.0f;
	private Explosion explosion;
	private bool exploded;

	public override void Initialization(Game _game, X_Asset _asset) {
		base.Initialization(_game, _asset);
		
		// The explosion is created once and left inactive, so Explode only has to enable it and
		// fire it.
		explosion = (Explosion)Object.Instantiate(explosionPrefab);
		explosion.gameObject.SetActive (false);
		explosion.Initialization (game, this);
	}
	
	public override void DoPower () {
		Explode ();
	}
	
	private void Update () {
		if (asset.hitpoints <= 0) {
			Explode();
		}
	}
	
	public virtual void Explode() {
		if (exploded) {
			return;
		}
		asset._audio.PlaySound ("explode", soundBundles);
		// Scales with how much the asset was resized: a created scale of 2 over a start scale of 1
		// gives size 2.
		explosion.SetSize(asset.createdScale.x / asset.startScale.x);
		explosion.gameObject.SetActive (true);
		explosion.Explode (force, torque, radius, damage);

		game.controls.gameMechanics.DoPoinzSmall (50, asset.transform);

		asset.Kill ();
		
		// Never cleared here, so any later trigger is ignored.
		exploded = true;
	}
	
	public override void Loop() {
		base.Loop();
		if (asset.hitpoints <= 0) {
			Do ();
		}
	}

	public override void Collide(Collision hit) {
		if (hit.relativeVelocity.magnitude > 8 && !asset.isInStack) {
			Do ();
		}
	}
}
