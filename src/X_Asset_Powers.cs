/*
 * Holds an asset's powers and passes game events to each of them: the per-frame Loop, damage,
 * healing, death, blast, GUI substate changes, collisions and triggers. Initialization clears any
 * powers already in the list. AddPower clones a prefab under this object, adding each slug only
 * once. It then runs the onAddPower hooks and logs an analytics event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class X_Asset_Powers : MonoBehaviour {
	private Game game;

	private X_Asset asset;

	[HideInInspector]
	public List<ActionHook> onAddPower = new List<ActionHook> ();
	public List<X_Power> powers = new List<X_Power> ();

	public void Initialization(Game game, X_Asset asset) {
		this.game = game;
		this.asset = asset;
		RemoveAllPowers ();
	}

	public void OnSubStateChange(GuiSubState subState) {
		for (var i = 0; i < powers.Count; i++) {
			powers[i].OnSubStateChange (subState);
		}
	}

	void Update() {
		for (int i = 0; i < powers.Count; i++) {
			powers [i].Loop ();
		}
	}

	public void OnGainHealthpoints(float amount) {
		for (int i = 0; i < powers.Count; i++) {
			powers [i].OnGainHealthpoints (amount);
		}
	}

	public void OnTakeDamage(float damage, string attackType = "none") {
		for (int i = 0; i < powers.Count; i++) {
			powers [i].OnTakeDamage (damage, attackType);
		}
	}

	public void OnDead() {
		for (var i = 0; i < powers.Count; i++) {
			powers[i].OnDead ();
		}
	}

	public void OnBlast() {
		for (var i = 0; i < powers.Count; i++) {
			powers[i].OnBlast ();
		}
	}

	public X_Power AddPower(X_Power power) {
		if (!power) {
			return null;
		}

		// A slug already present is not cloned again; the existing instance is returned, and no
		// hooks or analytics fire.
		if (HasPower (power.slug)) {
			return GetPower(power.slug);
		}

		// The clone starts at this object's position and rotation, and parenting keeps that world
		// pose.
		X_Power newPower = (X_Power)GameObject.Instantiate (power, transform.position, transform.rotation);
		newPower.transform.parent = transform;

		newPower.Initialization (game, asset);

		powers.Add (newPower);

		// Hooks receive the new power and then the owning asset.
		Core.TriggerHooks (onAddPower, new object[] { newPower, asset });

		Analytics.CustomEvent ("AddPower", new Dictionary<string, object> {
			{"addedPowerName", newPower.name}
		});

		return newPower;
	}

	public X_Asset_Powers RemovePower(X_Power power) {
		// OnRemove runs before the power leaves the list and its object is destroyed.
		power.OnRemove ();
		
		powers.Remove (power);
		GameObject.Destroy (power.gameObject);
		return this;
	}

	public X_Asset_Powers RemoveAllPowers() {
		for (int i = 0; i < powers.Count; i++) {
			X_Power power = powers [i];
			// Each power gets OnRemove, and the list is emptied once after the loop rather than
			// during it.
			power.OnRemove ();
			
			GameObject.Destroy (power.gameObject);
		}
		powers.Clear ();
		return this;
	}

	public void ReferencePower(X_Power reference) {
		// Adds an existing power with no cloning, initialization, slug check or hooks.
		powers.Add (reference);
	}

	public bool CheckIfPowerInList(string name) {
		for (int i = 0; i < powers.Count; i++) {
			X_Power power = powers [i];
			// Matches on the object name, not the slug; Instantiate gives clones the prefab name
			// plus a (Clone) suffix.
			if (power.name == name) {
				return true;
			}
		}
		return false;
	}

	public string PickPowerName(int i) {
		return powers [i].name;
	}

	public Sprite PickPowerIcon(int i) {
		return powers [i].icon;
	}

	public void PickAndDoX_Power(int i) {
		DoPower (powers [i]);
	}

	public void DoPower(X_Power power) {
		power.Do ();
	}

	public X_Power GetPower(int powerIndex) {
		return powers [powerIndex];
	}

	public X_Power GetPowerBySlug(string slug) {
		X_Power powerToReturn = null;
		foreach (X_Power power in powers) {
			if (power.slug == slug) {
				powerToReturn = power;
				break;
			}
		}
		return powerToReturn;
	}

	public void Collide(Collision hit) {
		// Collisions reach powers only in GuiState.play, while the trigger methods below have no
		// such gate.
		if (game.gui.guiState != GuiState.play) {
			return;
		}

		for (int i = 0; i < powers.Count; i++) {
			powers [i].Collide (hit);
		}
	}

	public void CollideExit(Collision hit) {
		if (game.gui.guiState != GuiState.play) {
			return;
		}
		for (int i = 0; i < powers.Count; i++) {
			powers [i].CollideExit (hit);
		}
	}

	public void OnTriggerEnter(Collider hit) {
		for (int i = 0; i < powers.Count; i++) {
			powers [i].OnTriggerEnter (hit);
		}
	}

	public void OnTriggerExit(Collider hit) {
		for (int i = 0; i < powers.Count; i++) {
			powers [i].OnTriggerExit (hit);
		}
	}

	public X_Power GetPower(string slug) {
		foreach (X_Power power in powers) {
			if (power.slug == slug) {
				return power;
			}
		}
		return null;
	}

	public bool HasPower(string slug) {
		return GetPower(slug) != null;
	}

	public bool HasControls() {
		for (var i = 0; i < powers.Count; i++) {
			X_Power power = powers[i];
			// True as soon as any power is an X_Controls.
			if (power is X_Controls) {
				return true;
			}
		}
		return false;
	}
}
