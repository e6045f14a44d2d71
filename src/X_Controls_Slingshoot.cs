/*
 * Turns a pressed slingshot into a shooter. Pressing on the slingshot takes the first stacked
 * item, dragging pulls it toward a point on the flight-calculator surface, and releasing launches
 * it back past the muzzle. StartCharging sets up the pull and Charge runs on every tick while
 * charging. StopCharging runs whenever nothing is held and calls Shoot once per pull. If the stack
 * is empty after a shot, a coroutine waits for assets to settle and then checks for failure.
 */
using UnityEngine;
using System.Collections.Generic;

public class X_Controls_Slingshoot : X_Controls {

	public GameObject flightCalculator;
	/// <summary>
	/// Layers the Charge raycast may hit when finding the pull point.
	/// </summary>
	public LayerMask flightCalculatorOnly;
	private LayerMask slingshotOnly;
	private bool charging;
	private Vector3 chargingPoint;
	private Vector3 inputPoint;
	protected X_Asset assetToShoot;
	private X_Slingshot assetSlingshot;
	/// <summary>
	/// Largest distance, in world units, that the pull point may lie from the muzzle.
	/// </summary>
	private float maxChargingPower = 3;
	
	private Transform slingMuzzle;
	
	private X_Slingshot slingshot;
	private EquipmentHolder slingshotStackingHolder;

	/// <summary>
	/// Points deducted on every shot.
	/// </summary>
	public int poinzCostOnShoot;

	public override void DoPower () {
	}

	public override void Initialization (Game game, X_Asset asset) {
		base.Initialization (game, asset);

		// StartControls moves the shooting box onto this layer, so the press raycast can only hit
		// it while the controls run.
		slingshotOnly = LayerMask.GetMask("Slingshot");
		flightCalculator.SetActive(false);
		assetSlingshot = asset.GetComponent<X_Slingshot>();
		slingMuzzle = this.asset.anatomy.muzzles[0];
		asset.SetUpTargetLine(Vector3.zero, -90.0f, 1);

		// The cast throws if asset is not an X_Slingshot.
		this.slingshot = (X_Slingshot)asset;
		slingshotStackingHolder = asset.GetComponent<X_Slingshot>().slingshotStackingHolder;
	}

	public override void StartControls() {
		slingshot.slingshotShootingBox.layer = LayerMask.NameToLayer("Slingshot");
	}

	public override void StopControls() {
		slingshot.slingshotShootingBox.layer = X_Assets.AssetLayer;
	}

	public override void ControlsPlaymode() {
		// Mouse control
		if (game.controls.useMouse) {
			inputPoint = Input.mousePosition;
			if (Input.GetMouseButtonDown(0)) {
				StartCharging();
			}
		} else {
			// Touch Control
			if (Input.touchCount > 0) {
				inputPoint = Input.touches[0].position;
				if (Input.touches[0].phase == TouchPhase.Began) {
					StartCharging();
				}
			}
		}
		// Runs on every tick with no touch and no left mouse button held; StopCharging only shoots
		// when charging is set, so idle ticks just reset state.
		if (Input.touchCount == 0 && !Input.GetMouseButton(0)) {
			StopCharging();
		}
		
		if (charging) {
			Charge();
		}
		
	}
	
	private void StartCharging() {
		Ray ray = Camera.main.ScreenPointToRay(inputPoint);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, slingshotOnly)) {
			// Only a press on this slingshot counts, and only while it holds an item to shoot.
			if (hit.transform.gameObject == this.asset.gameObject) {
				if (slingshotStackingHolder.stackedItems.Count > 0) {
					// Init
					asset._rigidbody.isKinematic = true;
					// The slingshot is held still and cannot be dragged while it is being pulled.
					asset.draggable = false;
					flightCalculator.SetActive(true);
					
					assetToShoot = slingshotStackingHolder.stackedItems[0];
					assetToShoot.transform.localScale = assetToShoot.startScale;
					assetToShoot._rigidbody.isKinematic = false;
					assetToShoot._collider.enabled = true;
					assetToShoot.isInStack = true;
					
					slingshotStackingHolder.Unequip(assetToShoot);
					charging = true;
					// Shared flag on selectAndDrag that stays set for the length of the pull;
					// StopCharging clears it.
					game.controls.selectAndDrag.anySlingShotCharging = true;
					
					asset._audio.PlaySound("stretch");
					
					if (assetSlingshot) {
						assetSlingshot.StartCharging(assetToShoot);
					}
					// Hook for subclasses, called once per pull after all setup is done.
					MomentOfFirstCharging(assetToShoot);
				}
			}
		}
	}

	public virtual void MomentOfFirstCharging(X_Asset assetToShoot) {}
	
	private void StopCharging() {
		if (charging) {
			Shoot ();
		}
		flightCalculator.SetActive(false);
		charging = false;
		game.controls.selectAndDrag.anySlingShotCharging = false;
		asset._rigidbody.isKinematic = false;
	}
	
	private void Charge() {
		Ray ray = Camera.main.ScreenPointToRay(inputPoint);
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit, 20000.0f, flightCalculatorOnly)) {
			chargingPoint = hit.point;
			
			// On the first Charge tick after a press, the item is placed at the pull point and
			// shown; on later ticks it is moved by velocity.
			if (!assetToShoot.gameObject.activeSelf) {
				assetToShoot.transform.position = chargingPoint;
				assetToShoot.transform.rotation = Quaternion.LookRotation(assetToShoot.transform.position - slingMuzzle.transform.position);				
				assetToShoot.gameObject.SetActive(true);
			} else {
				float distance = Vector3.Distance(chargingPoint, slingMuzzle.position);
				// Clamp: a point 5 units from the muzzle is pulled back to 3 units along the same
				// direction.
				if (distance > maxChargingPower) {
					Vector3 direction = Vector3.Normalize(chargingPoint - slingMuzzle.position);
					chargingPoint = slingMuzzle.position + direction * maxChargingPower;
				}

				
				Vector3 directionToMove = chargingPoint - assetToShoot.transform.position;
				// Velocity is about 16.7 times the gap, so the item chases the clamped point under
				// physics instead of jumping to it.
				assetToShoot._rigidbody.velocity = 50 * directionToMove / 3.0f;
				
				assetToShoot.transform.rotation = Quaternion.LookRotation(assetToShoot.transform.position - slingMuzzle.transform.position);
			}
		}
	}
	
	public virtual void Shoot() {
		asset.draggable = true;
		if (asset.anatomy.muzzles.Length > 0) {
			// Launch speed grows with the pull: a point 3 units behind the muzzle gives a speed of
			// 30 toward and past it.
			Vector3 directionToMove = (slingMuzzle.position - chargingPoint) * 10;
			assetToShoot._rigidbody.velocity = directionToMove;
			
			if (assetSlingshot) {
				assetSlingshot.Shoot();
			}
		}
		
		// The count is taken after the Unequip in StartCharging, so this is true on the shot that
		// uses the last item.
		if (slingshotStackingHolder.stackedItems.Count == 0) {
			game.StartCoroutine(CheckWinningCondition());
		}
		
		asset._audio.PlaySound("sling");
		assetToShoot._audio.PlaySound("fly");

		game.controls.gameMechanics.DoPoinzSmall(-poinzCostOnShoot, asset.transform);
	}

	public System.Collections.IEnumerator CheckWinningCondition() {
		yield return new WaitForSeconds(0.1f);

		// Waits frame by frame while any asset is still moving.
		while (game.assets.assetsAreMoving) {
			yield return 0;
		}

		yield return new WaitForSeconds(1.0f);
		CallFailureWhenAllShotsAreMissed();
	}

	public virtual void CallFailureWhenAllShotsAreMissed() {
		// Failure is called only when CheckIfAssetWithPowerAndEquipmentExists finds nothing for
		// slug.
		if(!game.assets.CheckIfAssetWithPowerAndEquipmentExists(slug)) {
			game.gui.CallFailure();
		}
	}

	System.Collections.IEnumerator AssetBackToRigid() {
		yield return new WaitForSeconds(0.5f);
		assetToShoot._collider.isTrigger = false;
	}
}
