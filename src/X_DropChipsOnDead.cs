/*
 * When its asset dies, spawns five chips at the body centre, each with a random rotation, force
 * and torque so that they scatter.
 */
using UnityEngine;

public class X_DropChipsOnDead : X_Power {
	
	public X_MimevoChip healthPointsPrefab;
	private float blast = 50.0f;

	public override void Initialization (Game game, X_Asset _asset) {
		base.Initialization (game, _asset);
	}
	
	void Update() {
	
	}
	
	public override void OnDead () {
		int numberOfChips = 5;
		for (int i = 0; i < numberOfChips; i++) {
			X_Asset chip = game.assets.AddAsset(healthPointsPrefab, asset.anatomy.bodyCenter.position, healthPointsPrefab.slug, -1, true);
			chip.gameObject.transform.Rotate(Random.Range(-360f, 360f), Random.Range(-360f, 360f), Random.Range(-360f, 360f));
			// Vertical force ranges from 0 to 50, so chips are never pushed downward; sideways
			// force and torque range from -50 to 50.
			chip._rigidbody.AddForce(Random.Range(-blast, blast), Random.Range(0, blast), Random.Range(-blast, blast));
			chip._rigidbody.AddTorque(Random.Range(-blast, blast), Random.Range(-blast, blast), Random.Range(-blast, blast));
		}
	}
}
