/*
 * Makes the first-person eyes and weapon sway and rolls the asset's anatomy eyes toward a set
 * curve angle. Initialization stores the resting local positions of both transforms, and Update
 * offsets them from those positions every frame, so it must run before the first Update. SetSpeed
 * and SetCurve only store values that the per-frame methods read.
 */
using UnityEngine;

public class ModelFirstperson : MonoBehaviour {

	Game game;
	X_Asset asset;

	float speed;
	float curve;

	public Transform eyes;
	public Transform weapon;
	Vector3 eyesStartposition;
	Vector3 weaponStartposition;

	public void Initialization (Game game, X_Asset asset) {
		this.game = game;
		this.asset = asset;

		eyesStartposition = eyes.localPosition;
		weaponStartposition = weapon.localPosition;

		if (GetComponentInChildren<WeaponFirstperson>()) {
			GetComponentInChildren<WeaponFirstperson>().Initialization(game, asset);
		}
	}

	void Update () {
		Swing ();
		Curves ();
	}

	public void SetSpeed (float speed) {
		this.speed = speed;
	}

	public void SetCurve (float curve) {
		this.curve = curve;
	}

	/// <summary>
	/// Eyes sway by up to 0.05 units on sin(t/5), a period of about 31 s, with Y at twice that
	/// rate. The weapon uses sin(t+0.2), a period of about 6.3 s, so the two move out of step.
	/// </summary>
	void Swing () {
		float angle = 0;
		angle = speed;
		angle++;
		float swayX = Mathf.Sin (Time.time / 5 * 1) * .05f * 1f ;
		float swayY = Mathf.Sin (Time.time / 5 * 2) * .05f * 1;
		Vector3 eyesSway = new Vector3 (swayX, swayY, 0);
		float weaponSwayX = Mathf.Sin ((Time.time+.2f) * 1) * .05f * 1f ;
		float weaponSwayY = Mathf.Sin ((Time.time+.2f) * 2) * .05f * 1;
		Vector3 weaponSway = new Vector3 (weaponSwayX, weaponSwayY, 0);
		eyes.localPosition = eyesSway + eyesStartposition;
		weapon.localPosition = weaponSway + weaponStartposition;
	}

	void Curves () {
		// This rotates asset.anatomy.eyes, not the eyes field. At 60 fps the factor is about 5 ×
		// 0.0167 ≈ 0.083, so each frame closes about 8% of the remaining roll gap.
		asset.anatomy.eyes.localRotation = Quaternion.Lerp (asset.anatomy.eyes.localRotation, Quaternion.Euler (new Vector3(0,0,curve)), 5f * Time.deltaTime);
	}
}
