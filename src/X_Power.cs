/*
 * Base of every power. Initialization ties a power to its game and asset, and Do runs DoPower only
 * when that is allowed. The empty virtual hooks let subclasses react to loop ticks, collisions,
 * equipment, death and damage.
 */
using UnityEngine;
using System.Collections;

public class X_Power : X_Item {

	public SoundBundle[] soundBundles;

	public virtual void Initialization(Game game, X_Asset asset) {
		SetId (Core.CreateUniqueInt());
		this.game = game;
		this.asset = asset;
		
		// Resets the local transform, giving the power unit scale at its parent's origin with no
		// rotation.
		transform.localScale = Vector3.one;
		transform.localPosition = Vector3.zero;
		transform.localEulerAngles = Vector3.zero;
	}

	/// <summary>
	/// Set only in Initialization; subclasses dereference it, so any hook called before that finds
	/// it null.
	/// </summary>
	public X_Asset asset {
		get;
		set;
	}

	public override void Recycle () {
		base.Recycle ();
	}

	public override void OnSubStateChange(GuiSubState subState) {
		OnSubStateChangeSpecific (subState);
	}

	public override void OnSubStateChangeSpecific(GuiSubState subState) {}

	public override void OnRestoreSnapshot() {
		base.OnRestoreSnapshot();
	}

	public int waitingSeconds;
	public bool doable = true;

	public void Do() {
		// Does nothing before the asset is initialized or while doable is false.
		if (!asset.isInitialized || !doable) {
			return;
		}

		DoPower ();
	}
	
	/// <summary>
	/// Waits waitingSeconds, then calls DoPower directly without the checks in Do.
	/// </summary>
	public IEnumerator DoRoutine() {
		yield return new WaitForSeconds(waitingSeconds);
		DoPower();
	}

	public virtual void OnEquip() {}

	public virtual void OnUnequip() {}
	
	public virtual void OnMount() {}
	
	public virtual void OnDismount() {}
	
	public virtual void DoPower() {}
	
	public virtual void Loop() {}
	
	public virtual void Collide(Collision hit) {}
	public virtual void CollideExit(Collision hit) {}
	
	public virtual void OnTriggerEnter(Collider hit) {}
	
	public virtual void OnTriggerExit(Collider hit) {}
	
	public virtual void OnGrounded(bool grounded) {}
	
	public virtual void OnRemove() {}
	
	public virtual void OnDead() {}
	
	public virtual void OnBlast() {}
	
	public virtual void OnGainHealthpoints(float amount) {}
	
	public virtual void OnTakeDamage(float damage, string attackType = "none") {}

	private X_Power GetPowerFromInventory (string slug) {
		return (X_Power)game.assets.talnovoAssetBundles.GetLoadedItemBySlug(slug);
	}
}
