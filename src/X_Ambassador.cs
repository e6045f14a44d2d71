/*
 * Places the guide character for a blueprint: it moves between positions, shows step talk in the
 * editor speech bubble and answers clicks. It stays locked from equipping until BecomePlayable
 * hands it to the player.
 */
using UnityEngine;
using System.Collections;

public class X_Ambassador : MonoBehaviour {
	
	Game game;
	X_Blueprint blueprint;
	SpeechBubble speechBubble;

	public X_Asset asset { get; set; }

	public void Initialziation (X_Blueprint blueprint, Game game) {
		this.game = game;
		this.blueprint = blueprint;

		speechBubble = game.gui.GetGuiEditor().editorButtons.speechBubble;

		asset = GetComponent<X_Asset>();

		asset.isBlockedToEquip = true;
		foreach (X_Power power in asset.powers.powers) {
		}
	}

	public void BecomePlayable () {
		asset.selectable = true;
		asset.draggable = true;
		asset.removable = true;
		asset.isBlockedToEquip = false;
		foreach (X_Power power in asset.powers.powers) {
		}

		game.controls.selectAndDrag.SelectAsset(asset);

		// Destroys only this component, leaving the asset and its game object in the scene.
		Destroy (this);
	}

	//Next

	public virtual void PlaceAssetByAmbassador (string slug, Vector3 position) {
		X_Asset asset = (X_Asset)game.gui.GetGuiEditor().editorButtons.inventory.GetInventoryItemBySlug (slug).item;
		game.assets.AddAsset (asset, position, slug, -1, true);
	}

	//Talk

	public void GiveInstruction (Step talkStep, Vector3 position) {
		position = new Vector3(position.x, position.y, position.z);
		object[] parameters = new object[]{talkStep, position};
		// Stopping by name first means a new instruction cancels one still waiting. A coroutine
		// started by name takes one argument, so the step and position are packed into an array.
		StopCoroutine ("SpeechBubbleDelay");
		StartCoroutine ("SpeechBubbleDelay", parameters);
	}

	/// <summary>
	/// The bubble is hidden, the ambassador moves after 0.25 s, and the bubble shows again after a
	/// further 0.25 s.
	/// </summary>
	public IEnumerator SpeechBubbleDelay (object[] parameters) {
		Step talkStep = (Step)parameters [0];
		Vector3 position = (Vector3)parameters [1];
		speechBubble.Hide();
		yield return new WaitForSeconds (.25f);
		transform.position = position;
		transform.rotation = Quaternion.identity;
		yield return new WaitForSeconds (.25f);
		bool next = false;
		// A next button is offered only for text steps and ambassador-placement steps.
		if (talkStep is StepText || talkStep is StepAssetByAmbassador) {
			next = true;
		}
		speechBubble.Display (talkStep.talk, next, transform);
	}

	public void StopTalking () {

	}

	//Input

	//Hotspot on ambassador
	public void OnClick () {
		// Clicks do nothing unless a blueprint is set and running. A visible bubble takes the
		// click as OK; otherwise the help button is triggered.
		if (blueprint) {
			if (blueprint.IsBlueprintRunning () == true) {
				if (game.gui.GetGuiEditor().editorButtons.speechBubble.visible == true) {
					game.gui.GetGuiEditor().editorButtons.speechBubble.ClickOk();
				} else {
					game.gui.GetGuiEditor().editorButtons.handlerButtons.CallHelpButton();
				}
			}
		}
	}

	public void OnRemove () {
		blueprint.PauseBlueprint();
	}
}
