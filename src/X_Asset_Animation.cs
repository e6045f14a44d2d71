/*
 * Drives an asset's Animator, ragdoll, model swapping and highlight materials. Awake caches the
 * joint parts that SetRagdollActive uses and records the active direct child as the original
 * model. Initialization, which needs the game and asset, then takes the Animator, records each
 * renderer's default material and fires the idle trigger. Most triggers go through PlayAnimation,
 * which clears every trigger it fired before, so only the newest request stays pending.
 * TriggerStep and TriggerAttack pass animation moments on to the asset's audio and character
 * asset.
 */
using System.Collections.Generic;
using UnityEngine;

public class X_Asset_Animation : MonoBehaviour {
	Game game;

	[HideInInspector]
	public Animator animator;

	X_Asset asset;

	CharacterJoint[] characterJoints;
	Rigidbody[] jointRigidbodies;
	SphereCollider[] jointColliders;


	public GameObject originalModel { get; set; } 

	bool isHighlighted = false;
	bool isTakeDamageAnimationLocked;


	void Awake() {
		characterJoints = GetComponentsInChildren<CharacterJoint> ();
		jointRigidbodies = GetComponentsInChildren<Rigidbody> ();
		jointColliders = GetComponentsInChildren<SphereCollider> ();

		foreach (Transform transform in GetComponentsInChildren<Transform>()) {
			// If several direct children are active, the last one in hierarchy order wins.
			if (transform.parent == this.transform && transform.gameObject.activeSelf) {
				originalModel = transform.gameObject;
			}
		}
	}

	public void Initialization(X_Asset asset, Game game) {
		this.asset = asset;
		this.game = game;

		// animator stays null without an Animator. PlayAnimation, Run, Attack and TakeDamage check
		// for that, while GetTrigger, the clip getters and SetRagdollActive require it to be set.
		if (GetComponent<Animator> ()) {
			animator = GetComponent<Animator> ();
		}

		if (modelFirstperson) {
			modelFirstperson.Initialization (game, asset);
		}

		// Save all renderer globally
		Renderer[] rs = GetComponentsInChildren <Renderer> (true);
		// Reading r.material gives each renderer its own material instance, which becomes the
		// default it returns to.
		foreach (Renderer r in rs) {
			AssetRenderer rd = new AssetRenderer (r);
			rd.defaultMaterial = r.material;
			rd.defaultMaterial.mainTexture = r.material.mainTexture;
			rd.highlightedMaterial = game.assets.assetHighlightedMaterial;

			assetRenderers.Add (rd);
		}

		// Returns false without effect when there is no Animator or no idle parameter.
		PlayAnimation ("idle");
	}

	public void OnRestoreSnapshot() {
		if (originalModel) {
			SwitchModel (originalModel);
		}
	}

	public void SwitchModel(GameObject toModel) {
		if (!toModel)
			return;

		// Hides every direct child, then shows toModel, so only toModel stays active when it is a
		// direct child. Deeper children are left as they are.
		foreach (Transform transform in GetComponentsInChildren<Transform>()) {
			if (transform.parent == this.transform) {
				transform.gameObject.SetActive (false);
			}
		}

		toModel.SetActive (true);
	}

	HashSet<string> usedTriggers = new HashSet<string>();

	public bool PlayAnimation(string triggerName) {
		// Unknown trigger names are refused, so the used set only holds real parameters.
		if (animator == null || !HasParameter (triggerName))
			return false;

		// Reset all times used triggers
		foreach (string trigger in usedTriggers) {
			animator.ResetTrigger (trigger);
		}

		// Trigger specified animation
		animator.SetTrigger (triggerName);

		// Add this trigger to the used triggers
		usedTriggers.Add (triggerName);

		return true;
	}

	public void LockTakeDamageAnimation(bool locked) {
		isTakeDamageAnimationLocked = locked;
	}

	public AnimatorStateInfo GetTrigger() {
		return animator.GetCurrentAnimatorStateInfo (0);
	}

	public bool HasParameter(string paramName) {
		if (!animator || !animator.runtimeAnimatorController)
			return false;
		
		foreach (AnimatorControllerParameter param in animator.parameters) {
			if (param.name == paramName)
				return true;
		}

		return false;
	}

	public void SetRagdollActive(bool status) {
		// Ragdoll on disables the main collider, makes the root body kinematic, makes the joint
		// bodies dynamic and enables their sphere colliders. Ragdoll off reverses all of this.
		asset._collider.enabled = !status;
		asset._rigidbody.isKinematic = status;
		animator.enabled = !status;

		foreach (Rigidbody rigidbody in jointRigidbodies) {
			rigidbody.isKinematic = !status;
		}

		foreach (SphereCollider collider in jointColliders) {
			collider.enabled = status;
		}
	}

	public List<string> attackTriggers = new List<string>();

	public virtual bool Run(float forward) {
		// Skipped for inactive objects, but true is returned either way.
		if (animator != null && gameObject.activeInHierarchy && gameObject.activeSelf) {			
			animator.SetFloat("Forward", forward);
		}
		return true;
	}		

	public virtual float Attack() {
		// If attack trigger available then trigger randomly
		if (attackTriggers.Count > 0 && animator != null) {
			// Integer Random.Range excludes the upper bound, so any index from 0 to Count-1 can be
			// chosen.
			string triggerName = attackTriggers [Random.Range(0, attackTriggers.Count)];

			animator.SetTrigger (triggerName);
			// The length is read from the clip playing on layer 0 at the moment of the call.
			AnimatorClipInfo[] clipInfo = animator.GetCurrentAnimatorClipInfo (0);
			return clipInfo.Length > 0 ? clipInfo [0].clip.length : 0;
		}
		return 0;
	}

	public float GetCurrentClipLength() {
		return animator.GetCurrentAnimatorStateInfo (0).length;
	}

	public float GetCurrentClipSpeed() {
		return animator.GetCurrentAnimatorStateInfo (0).speed;
	}

	public bool TakeDamage() {
		// Refused while locked, for the current player's asset, and unless layer 0 is in the state
		// named Grounded.
		if (isTakeDamageAnimationLocked || 
			animator == null || 
			!animator.runtimeAnimatorController 
			|| asset == game.assets.currentPlayerAsset 
			|| animator.GetCurrentAnimatorStateInfo (0).shortNameHash != Animator.StringToHash ("Grounded")
		) {
			return false;
		}

		return PlayAnimation ("take_damage");
	}

	public bool HasAttackAnimation() {
		return HasParameter ("attack") || attackTriggers.Count > 0;
	}

	void TriggerStep() {
		asset._audio.PlaySound ("step");
	}

	public void TriggerAttack() {
		if (asset.characterAsset) {
			asset.characterAsset.TriggerAttackByAnimation ();
		}
	}

	public void TriggerDeath() {

	}

	public void shoot() {

	}

	public void SendEvent() {
	}

	/// <summary>
	/// The flag turns repeated calls into no-ops. Each renderer gets the highlight material, keeps
	/// its own texture and is tinted white.
	/// </summary>
	public X_Asset_Animation Highlight() {
		if (isHighlighted) {
			return this;
		}
		isHighlighted = true;
		
		foreach (AssetRenderer r in assetRenderers) {
			r.renderer.material = r.highlightedMaterial;
			r.renderer.material.mainTexture = r.defaultMaterial.mainTexture;
			r.renderer.material.color = Color.white;
		}

		return this;
	}

	[HideInInspector]
	public List<AssetRenderer> assetRenderers = new List<AssetRenderer>();
	public GameObject modelDead;
	public GameObject modelActivated;
	public ModelFirstperson modelFirstperson;
}
