/*
 * Gives an asset named reference points on its body, size queries derived from its collider
 * bounds, and a grounded state that it passes on to the asset's powers. Initialization must run
 * first. It stores the game and asset that most other methods use, moves bodyCenter to the
 * collider's bounds center and initializes every EquipmentHolder under the asset. Update tracks
 * per-frame movement, so moving stays true for half a second after the last noticeable
 * displacement. Dragging works through game.assets: starting a drag shows the equipment targets,
 * and stopping it equips the asset into whichever holder is activated.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class X_Asset_Anatomy : MonoBehaviour {
	private Game game;

	private X_Asset asset;

	public Transform bodyCenter;
	public Transform head;
	public Transform face;
	public Transform eyes;
	public Transform mount;
	public Transform dismount;
	public Transform leftHand;
	public Transform rightHand;
	public Transform spawnPosition;
	public Transform lootReleasePosition;
	public Transform[] muzzles;
	public Transform[] muzzlesFirstperson;
	[HideInInspector]
	public Vector3[] muzzlesFirstpersonPositions;
	/// <summary>
	/// Filled in Initialization from the asset's children and stays null until then, so Recycle
	/// requires Initialization to have run.
	/// </summary>
	public EquipmentHolder[] allEquipmentHolders { get; set; }

	/// <summary>
	/// Changed only through SetGrounded. Because of the trigger counter, it stays true while any
	/// overlapping trigger remains.
	/// </summary>
	bool grounded = false;
	/**
	 * All triggers have to count as one. 
	 */
	int triggersColliding = 0;

	[HideInInspector]
	public Material defaultMaterial;

	public void Initialization(Game game, X_Asset asset) {
		this.game = game;
		this.asset = asset;

		// Set bodycenter to middle of bounds of collider
		bodyCenter.transform.position = asset._collider.bounds.center;

		allEquipmentHolders = asset.GetComponentsInChildren<EquipmentHolder> ();
		foreach (EquipmentHolder holder in allEquipmentHolders) {
			holder.Initialization (game, asset);
		}

		// Sized to match muzzlesFirstperson one-to-one; the entries start at zero and are not
		// filled here.
		muzzlesFirstpersonPositions = new Vector3[muzzlesFirstperson.Length];
	}

	[HideInInspector]
	public bool moving = false;
	/// <summary>
	/// Distance moved since the previous frame, in world units.
	/// </summary>
	private float assetMovementDelta;
	private Vector3 oldPosition;
	/// <summary>
	/// Seconds left before moving falls back to false.
	/// </summary>
	private float movingTimeLeft;
	void Update() {
		MovementDelta ();
	}

	void MovementDelta() {
		// On the first frame oldPosition is still the zero vector, so the delta is the distance
		// from the world origin.
		assetMovementDelta = Vector3.Magnitude(oldPosition - transform.position);
		oldPosition = transform.position;

		// Any frame that moves more than 0.01 units restarts a 0.5 second window. For example, if
		// movement stops, the timer counts down by frame time and moving turns false once the
		// timer dips below zero.
		if (assetMovementDelta > 0.01f) {
			movingTimeLeft = 0.5f;
			moving = true;
		}

		if (movingTimeLeft > 0) {
			movingTimeLeft -= Time.deltaTime;
		}

		// Clamping to 0 stops the countdown until the next movement sets it back to 0.5.
		if (movingTimeLeft < 0) {
			moving = false;
			movingTimeLeft = 0;
		}
	}

	public void Recycle() {
		foreach (EquipmentHolder holder in allEquipmentHolders) {
			holder.Recycle ();
		}
	}

	public void OnRestoreSnapshot() {

	}

	public void CollideEnter(X_Asset other) {
	}

	public void CollideExit(X_Asset other) {
	}

	// Dragging
	// ----------------------------
	public void StartDragging() {
		// Clears any holder left active from before, so a drop can only equip into a holder
		// activated during this drag.
		game.assets.SetActivatedEquipmentHolder (null);
		game.assets.DisplayAllEquipmentPossibilities (asset);
	}

	public void StopDragging() {
		// The equip is tried before the possibilities are hidden, using whichever holder is
		// activated at the moment of release.
		StopDraggingAndTryToEquip ();
		game.assets.HideAllEquipmentPossibilities ();
	}

	public void StopDraggingAndTryToEquip() {
		EquipmentHolder activatedEquipmentHolder = game.assets.activatedEquipmentHolder;
		if (activatedEquipmentHolder) {
			activatedEquipmentHolder.Equip (asset);
		}
	}

	public Vector3 GetUpperCenterBound(float offset = 0) {
		// Top face center of the bounds: center plus half-height plus offset. For example, center
		// y 1, extents y 0.5 and offset 0.2 give y 1.7.
		return asset._collider.bounds.center + new Vector3 (0, asset._collider.bounds.extents.y + offset, 0);
	}

	public Vector3 GetLowerCenterBound(float offset = 0) {
		// Bottom face counterpart; the offset is added, so a positive offset raises the point. The
		// same numbers give y 0.7.
		return asset._collider.bounds.center + new Vector3 (0, -asset._collider.bounds.extents.y + offset, 0);
	}

	public Bounds GetBounds() {
		return asset._collider.bounds;
	}

	public Vector3 GetBoundCenter() {
		return asset._collider.bounds.center;
	}

	public Vector3 GetExtents() {
		return asset._collider.bounds.extents;
	}

	public float GetMaxBounds() {
		Vector3 aExtents = GetExtents ();
		// Largest half-size on any axis, not the full size; extents (0.5, 2, 1) give 2.
		return Mathf.Max (Mathf.Max (aExtents.x, aExtents.y), aExtents.z);
	}

	public float GetHeightBounds() {
		return GetExtents ().y;
	}

	public float GetMaxWidthBounds() {
		Vector3 aExtents = GetExtents ();
		// Ignores height and returns the larger horizontal half-size.
		return Mathf.Max (aExtents.x, aExtents.z);
	}

	public float GetBoundsDistance(X_Asset other) {
		// Pivot distance minus each asset's largest horizontal half-size; the result goes negative
		// when the widths overlap. For example, 5 apart with widths 1 and 1.5 gives 2.5.
		return Vector3.Distance (transform.position, other.transform.position) - GetMaxWidthBounds() - other.anatomy.GetMaxWidthBounds();
	}

	public Vector2 GetScreenPosition() {
		// Converting to Vector2 drops the depth value that WorldToScreenPoint returns.
		return game.controls.cameras.activeCamera.WorldToScreenPoint (bodyCenter.position);
	}

	// Collider
	// ----------------------------

	public void OnTriggerEnter() {
		// Each entering trigger raises the count, so overlapping ground triggers act as one
		// contact; only the last exit clears grounded.
		triggersColliding++;

		if (triggersColliding > 0) {
			SetGrounded (true);
		}
	}

	public void OnTriggerExit() {
		triggersColliding--;

		if (triggersColliding == 0) {
			SetGrounded (false);
		}
	}

	public bool UprightGrounded() {
		RaycastHit hit;
		Vector3 startCheckGround = transform.position;
		// Casts one unit straight down from the pivot against the default raycast layers and
		// reports any hit. It leaves the grounded flag alone.
		Vector3 endCheckGround = startCheckGround + new Vector3 (0, -1, 0);
		Debug.DrawLine (startCheckGround, endCheckGround);
		if (Physics.Linecast (startCheckGround, endCheckGround, out hit)) {
			return true;
		}
		return false;
	}

	public void SetGrounded(bool grounded) {
		this.grounded = grounded;
		// Every power is told of the change, even when the value is the same as before.
		for (var i = 0; i < asset.powers.powers.Count; i++) {
			X_Power power = asset.powers.powers [i];
			power.OnGrounded (grounded);
		}
	}

	public bool IsGrounded() {
		return grounded;
	}
}
