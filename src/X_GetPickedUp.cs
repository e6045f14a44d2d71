/*
 * Lets a live character of the current player's fraction collect the asset by coming near it.
 * Update runs a check every 0.1 s, and the first match disables the asset's colliders and starts a
 * short fly-in that shrinks it into the picker. FinishPickUp then hands the asset over and kills
 * it. For 1.7 s after Initialization, the pickup radius is 0.5 instead of 1.5.
 */
using UnityEngine;
using System.Collections;

public class X_GetPickedUp : X_Power {
	protected const float PICKUP_CHECK_INTERVAL = 0.1f;
	/// <summary>
	/// Starts at 0, so the first Update already runs a check.
	/// </summary>
	protected float pickupCheckInterval;
	private bool picked;
	protected float pickupDistance = 1.5f;
	protected float minDistance = 0.5f;
	private bool waitToPickUp = true;


	public override void Initialization(Game game, X_Asset asset) {
		base.Initialization (game, asset);
		// The coroutine runs on game, not on this component.
		game.StartCoroutine(GetReadyToGetPickedUp());
	}

	private IEnumerator GetReadyToGetPickedUp() {
		yield return new WaitForSeconds(1.7f);
		waitToPickUp = false;
	}
	
	public override void Recycle () {
		picked = false;
		waitToPickUp = true;
		asset.transform.localScale = asset.createdScale;

		Collider[] colls = asset.GetComponentsInChildren<Collider>();
		foreach (Collider coll in colls) {
			coll.enabled = true;
		}
	}
	
	private void Update () {
		pickupCheckInterval -= Time.deltaTime;
		if (pickupCheckInterval <= 0) {
			CheckPicking();
			pickupCheckInterval = PICKUP_CHECK_INTERVAL;
		}
	}
	private void CheckPicking () {
		if (game.gui.guiState != GuiState.play) {
			return;
		}
		if (picked) {
			return;
		}
		X_CharacterAsset.Fraction fraction = game.assets.currentPlayerFraction;
		
		// This local radius shadows the field: 0.5 until the wait ends, then 1.5.
		float pickupDistance = waitToPickUp ? minDistance : this.pickupDistance;
		Collider[] colliders = Physics.OverlapSphere(transform.position, pickupDistance);
		foreach (Collider coll in colliders) {
			X_CharacterAsset otherAsset = coll.gameObject.GetComponent<X_CharacterAsset> ();
			if (!otherAsset) {
				continue;
			}

			// Any character of another fraction found in the sphere ends the whole check for this
			// round, even if a matching character is also inside.
			if (otherAsset.fraction != fraction) {
				return;
			}
			
			if (otherAsset.isDead) {
				continue;
			}
			
			PickUp(otherAsset);
			break;	
		}
	}
	
	private void PickUp(X_Asset picker) {
		if (picked) {
			return;
		}
		picked = true;

		// Disabled so the asset stops colliding during the fly-in; Recycle enables them again.
		Collider[] colls = asset.GetComponentsInChildren<Collider>();
		foreach (Collider coll in colls) {
			coll.enabled = false;
		}
		
		base.StartCoroutine(PickupRoutine(picker));
	}

	private IEnumerator PickupRoutine(X_Asset picker) {
		Vector3 stretch = asset.transform.localScale;
		stretch = new Vector3(stretch.x * 0.7f, stretch.y * 0.7f, stretch.z * 3);
		asset.transform.localScale = stretch;

		// Runs for about 0.3 s; at 60 fps each frame closes about a sixth of the position gap
		// (deltaTime × 10 ≈ 0.17) and a third of the remaining scale.
		for (float i = 0; i < 0.3f; i+=Time.deltaTime) {
			asset.transform.LookAt(picker.anatomy.bodyCenter.position);
			asset.transform.position = Vector3.Lerp(asset.transform.position, picker.anatomy.bodyCenter.position, Time.deltaTime * 10);
			asset.transform.localScale = Vector3.Lerp(asset.transform.localScale, Vector3.zero, Time.deltaTime * 20);
			yield return 0;
		}
		
		FinishPickUp (picker);
	}

	public virtual void FinishPickUp(X_Asset picker) {
		asset.GetPickedUp(picker);
		asset.Kill ();
	}
}
