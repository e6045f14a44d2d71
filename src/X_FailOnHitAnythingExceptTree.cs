/*
 * Sticks the projectile to a tree it hits during play, scoring and making it orbit the tree. Any
 * other impact faster than 1 blasts it and, during play, calls victory.
 */
using UnityEngine;

public class X_FailOnHitAnythingExceptTree : X_Blast {
	private float impactForce = 1;
	private X_ChristmasTreeGreen stickedOnTree;
	public AudioClip victorySound;
	
	/// <summary>
	/// Empty override, so the base Recycle is not run.
	/// </summary>
	public override void Recycle () {

	}
	
	public override void Initialization (Game game, X_Asset asset) {
		base.Initialization (game, asset);

		UnstickFromTree ();
	}

	public override void OnRestoreSnapshot() {
		base.OnRestoreSnapshot();
		UnstickFromTree ();
	}
	
	public override void Collide (Collision hit) {
		// Needs both a tree and a play substate; a tree hit outside play falls through to the
		// blast branch.
		if (hit.transform.GetComponent<X_ChristmasTreeGreen>() && (game.gui.guiSubState == GuiSubState.playPlay || game.gui.guiSubState == GuiSubState.editorPlay)) {
			StickOnTree(hit.transform.GetComponent<X_ChristmasTreeGreen>());
			// Every tree collision during play scores again.
			game.controls.gameMechanics.DoPoinzBig(10);
			asset._audio.PlaySound("christmasBell");
		} else {
			if (hit.relativeVelocity.magnitude > impactForce && !asset.isInStack) {
				Blast ();
				
				
				if (game.gui.guiSubState == GuiSubState.playPlay || game.gui.guiSubState == GuiSubState.editorPlay) {
					game.gui.CallVictory();
				}
			}
		}
	}

	private void Update() {
		if (stickedOnTree != null) {
			// Rotates 0.3° around world up per frame, so the orbit speed follows the frame rate.
			asset.transform.RotateAround (stickedOnTree.transform.position, Vector3.up, 0.3f);
		}
	}
	
	
	private void StickOnTree(X_ChristmasTreeGreen stickedOnTree) {
		asset._rigidbody.isKinematic = true;
		this.stickedOnTree = stickedOnTree;
	}
	
	private void UnstickFromTree() {
		asset._rigidbody.isKinematic = false;
		this.stickedOnTree = null;
	}
}
