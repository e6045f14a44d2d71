/*
 * Drives a slingshot: the rubber-band ends follow the body centre of the asset being shot,
 * otherwise they ease back to the muzzle, and the first stacked item sits on the muzzle until
 * fired. StartCharging begins a shot and Shoot releases it. Shoot lets the bands snap back after
 * 0.15 s and, if items remain stacked, promotes the next one after 0.3 s. Equip does the same
 * promotion when the first item is stacked.
 */
using UnityEngine;
using System.Collections;

public class X_Slingshot : X_Asset
{
	#region properties

	Transform rubberbandLeftEnd;
	Transform rubberbandRightEnd;

	/// <summary>
	/// While true, UpdateChild stops pinning firstStack to the muzzle, so the pulled item is left
	/// alone.
	/// </summary>
	bool charging;

	Quaternion rbrStartRotation;
	Quaternion rblStartRotation;
	Vector3 rbrStartScale;
	Vector3 rblStartScale;
	X_Asset assetToShoot;
	/// <summary>
	/// While true, the band ends track assetToShoot; SlingBack clears it 0.15 s after Shoot.
	/// </summary>
	bool shooting;
	public X_Asset firstStack { get; set; }

	#endregion

	#region references

	public GameObject slingshotShootingBox;
	public EquipmentHolder slingshotStackingHolder;

	#endregion

	#region initialization

	protected override void InitializationChild ()
	{
		rubberbandLeftEnd = anatomy.leftHand;
		rubberbandRightEnd = anatomy.rightHand;
	}

	#endregion

	protected override void UpdateChild ()
	{
		// rubberbands
		if (assetToShoot && shooting) {
			rubberbandLeftEnd.position = assetToShoot.anatomy.bodyCenter.position;
			rubberbandRightEnd.position = assetToShoot.anatomy.bodyCenter.position;
		} else {
			// Lerp by 15 times deltaTime closes about a quarter of the gap per frame at 60 fps, so
			// the bands settle within a few frames.
			rubberbandLeftEnd.position = Vector3.Lerp (rubberbandLeftEnd.position, anatomy.muzzles [0].position, 15 * Time.deltaTime);
			rubberbandRightEnd.position = Vector3.Lerp (rubberbandRightEnd.position, anatomy.muzzles [0].position, 15 * Time.deltaTime);
		}
		
		// first stack	
		if (firstStack && !charging) {
			// Offsets by the gap between the pivot and the body centre, so the body centre, not
			// the pivot, lands on the muzzle.
			firstStack.transform.position = anatomy.muzzles [0].position + (firstStack.transform.position - firstStack.anatomy.bodyCenter.position);
			firstStack.transform.rotation = Quaternion.LookRotation (transform.TransformDirection (-1, 0, 0));
			// Grows the item back from the zero scale set when it was promoted.
			firstStack.transform.localScale = Vector3.Lerp (firstStack.transform.localScale, firstStack.startScale, 10 * Time.deltaTime);
		}
	}

	public override void OnRemove ()
	{
		base.OnRemove ();
		// Clearing the reference stops UpdateChild from moving an item after removal.
		firstStack = null;
	}





	/// <summary>
	/// Must run before Shoot, which reads the asset stored here.
	/// </summary>
	public void StartCharging (X_Asset assetToShoot)
	{
		shooting = true;
		charging = true;
		this.assetToShoot = assetToShoot;
	}
	
	public void Shoot ()
	{
		// Clearing firstStack and charging frees the muzzle for the next promoted item.
		firstStack = null;
		charging = false;
		StartCoroutine (SlingBack ());

		// ignore asset
		assetToShoot.isInStack = false;
		
		// set new first stack
		if (slingshotStackingHolder.stackedItems.Count > 0) {
			// Stopping by name first leaves only one pending promotion, so a later call replaces
			// an earlier one.
			StopCoroutine ("SetFirstStackOnTop");
			StartCoroutine ("SetFirstStackOnTop", slingshotStackingHolder.stackedItems [0]);
			SetFirstStackOnTop (slingshotStackingHolder.stackedItems [0]);
		}
	}

	IEnumerator SlingBack ()
	{
		yield return new WaitForSeconds (0.15f);
		shooting = false;
	}









	/// <summary>
	/// 
	/// 
	/// Stacking	
	/// 
	/// </summary>
	/// 
	/// <param name="equipment">Equipment.</param>
	 
	public override void Equip (X_Asset equipment)
	{
		// Only the first stacked item is promoted; later ones wait until a shot frees the muzzle.
		if (slingshotStackingHolder.stackedItems.Count == 1) {
			StopCoroutine ("SetFirstStackOnTop");
			StartCoroutine ("SetFirstStackOnTop", equipment);
		}
	}

	IEnumerator SetFirstStackOnTop (X_Asset firstStack)
	{
		// firstStack stays unchanged until this 0.3 s delay passes.
		yield return new WaitForSeconds (0.3f);

		this.firstStack = firstStack;

		// remove physics
		firstStack._rigidbody.isKinematic = true;
		firstStack._collider.enabled = false;
		
		// position
		firstStack.transform.position = anatomy.muzzles [0].position + (firstStack.transform.position - firstStack.anatomy.bodyCenter.position);
		// Starts at zero scale so UpdateChild's lerp grows it in visibly.
		firstStack.transform.localScale = Vector3.zero;
		firstStack.targetScale = firstStack.createdScale;
		firstStack.gameObject.SetActive (true);
	}

	#region Weapon

	#endregion
}
