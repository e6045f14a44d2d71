/*
 * UI image that links its position to a target. Each frame it turns toward the target and
 * stretches its height to the on-screen distance, and it hides while no target is set.
 * RectTransform targets are used at their own position, and other transforms are projected to
 * screen space through the active camera.
 */
using UnityEngine;

public class NodeConnector : NewUIImage {
	protected Game game;
	protected Transform lookAtTarget;
	private bool lookAt;
	private bool isCollapsing;
	public bool isExpanded;
	private bool useTwoDimensionalTarget;
	private EmptyDragHelper emptyDragHelper;
	protected bool locked;
	public float connectorBaseOffset;
	public float connectorTipOffset;
	public float expandSpeed = 3f;
	/// <summary>
	/// Holds the last rotation computed by LookAtTarget.
	/// </summary>
	protected Quaternion targetRotation = Quaternion.identity;

	[HideInInspector]
	public bool smoothExpand = true;
	public bool alsoLookAtTarget = true;
	public bool alsoKeepSizeDelta = true;
	public Vector3 initialLocalPosition = Vector3.zero;

	public virtual void Initialization (Game game) {
		this.game = game;
		transform.localScale = Vector3.one;
	}

	/// <summary>
	/// While lookAtTarget is null, Hide runs every frame and nothing else is updated.
	/// </summary>
	protected virtual void Update () {
		if (!HasLookAtTarget ()) {
			Hide ();
			return;
		}
		if (alsoLookAtTarget) {
			LookAtTarget ();
		}
		if (alsoKeepSizeDelta) {
			KeepSizeDeltaY ();
		}
	}

	public NodeConnector SetLookAtTarget (Transform lookAtTarget) {
		this.lookAtTarget = lookAtTarget;
		// Decides once per target whether its position is already on the canvas or has to be
		// projected through the camera.
		useTwoDimensionalTarget = lookAtTarget is RectTransform;
		return this;
	}

	public virtual NodeConnector LookAtTarget () {
		if (useTwoDimensionalTarget) {
			targetRotation = Core.GetLookAt2DRotation (transform.position, lookAtTarget.position, Core.FacingDirection.DOWN);
		} else {
			targetRotation = Core.GetLookAt2DRotation (transform.position, Core.GetScreenPosition (game.controls.cameras.activeCamera, lookAtTarget), Core.FacingDirection.DOWN);
		}
		transform.rotation = targetRotation;
		return this;
	}

	public virtual NodeConnector KeepSizeDeltaY () {
		float distance = 0f;
		// Restoring the initial local position on every call stops the Translate below from adding
		// up frame after frame, so the distance is always measured from the base.
		transform.localPosition = initialLocalPosition;
		if (useTwoDimensionalTarget) {
			distance = Vector2.Distance (transform.position, lookAtTarget.position);
		} else {
			distance = Vector2.Distance (transform.position, Core.GetScreenPosition (game.controls.cameras.activeCamera, lookAtTarget));
		}
		// Shifts the connector along its own rotated y axis, scaling the base offset from canvas
		// units to pixels.
		transform.Translate (0f, connectorBaseOffset * game.canvas.scaleFactor, 0f);
		float totalOffset = connectorTipOffset + connectorBaseOffset;
		// Example: a distance of 300 px with scaleFactor 2, base 10 and tip 20 gives a height of
		// 300/2 − 30 = 120. At a distance of 40, the result of −10 is clamped to 0. At 30 or less,
		// the height keeps its previous value.
		if (distance > totalOffset) {
			rect.sizeDelta = new Vector2 (rect.sizeDelta.x, Mathf.Clamp (distance / game.canvas.scaleFactor - totalOffset, 0f, float.PositiveInfinity));
		}
		return this;
	}

	public bool HasLookAtTarget () {
		return lookAtTarget != null;
	}

	public Transform GetLookAtTarget () {
		return lookAtTarget;
	}

	public NodeConnector SetEmptyDragHelper (EmptyDragHelper emptyDragHelper) {
		this.emptyDragHelper = emptyDragHelper;
		return this;
	}

	public NodeConnector ResetHeight () {
		rect.sizeDelta = new Vector2 (rect.sizeDelta.x, 0f);
		return this;
	}

	/// <summary>
	/// Updates immediately on enable, so the first frame does not show a stale rotation or height.
	/// </summary>
	private void OnEnable () {
		if (HasLookAtTarget ()) {
			if (alsoLookAtTarget) {
				LookAtTarget ();
			}
			if (alsoKeepSizeDelta) {
				KeepSizeDeltaY ();
			}
		}
	}

	/// <summary>
	/// The height returns to zero while the connector is disabled.
	/// </summary>
	private void OnDisable () {
		ResetHeight ();
	}
}
