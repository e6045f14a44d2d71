/*
 * Screen-space prompt that follows a scene asset and grows into view during play when the current
 * player character is within two units of that asset's bounds. Initialization links the note to
 * its asset, sets its sprites by action type and starts it at zero scale. Each frame, Update
 * decides visibility, pulses the images and eases toward the target scale. A press passes the
 * action type and asset to the player character cached by the last visibility check.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActionNote : MonoBehaviour
{
	public GameObject visual;
	private Game game;
	private X_Asset asset;

	public Image button, innerButton, arrow;

	public Sprite spriteRing, spriteArrowMount;

	private X_CharacterAsset playerCharacterAsset;


	private PlayerAction playerAction;

	private Vector3 targetScale, startScale;


	public void Initialization(Game game, X_Asset asset, PlayerAction playerAction)
	{
		this.game = game;
		this.asset = asset;
		this.playerAction = playerAction;



		// Back-reference so the asset can reach its note.
		this.asset.actionNote = this;


		InitializeTypes();



		// The prefab's authored scale becomes the visible size, and the note starts hidden at
		// zero.
		startScale = visual.transform.localScale;
		targetScale = Vector2.zero;
		visual.transform.localScale = Vector3.zero;
	}


	public void InitializeTypes()
	{
		if(playerAction.actionType == PlayerAction.ActionType.Custom) {
		}

		// Mount notes show a ring with the mount arrow and also spawn a dismount helper for the
		// same asset.
		if(playerAction.actionType == PlayerAction.ActionType.Mount) {
			button.enabled = true;
			arrow.enabled = true;

			button.sprite = spriteRing;
			innerButton.enabled = false;
			arrow.sprite = spriteArrowMount;

			game.gui.interactives.actionNotes.AddActionNoteHelper(this.asset, game.gui.interactives.actionNotes.actionNoteHelper_DismountPrefab);
		}
	}

	void Update()
	{
		// A destroyed Unity object compares equal to null, so the note removes itself once its
		// asset is gone.
		if(asset == null) {
			Destroy(gameObject);
			return;
		}

		// Assets carrying an X_Ambassador component get no per-frame handling from this note.
		if(asset.GetComponent<X_Ambassador>() != null) {
			return;
		}

		Displaying();

		Pulsate();
		Scale();
	}

	private void Displaying()
	{

		if(game.gui.guiSubState != GuiSubState.playPlay
			&& game.gui.guiSubState != GuiSubState.editorPlay) {
			SetHide();
			return;
		}

		if(asset.isSmalledDown) 
		{
			SetHide();
			return;
		}


		// The cached character keeps its last value when the current player is not a character, so
		// the next check compares it with the current player again.
		if(game.assets.currentPlayerAsset != null &&
		game.assets.currentPlayerAsset.GetComponent<X_CharacterAsset>() != null) 
		{
			playerCharacterAsset = game.assets.currentPlayerAsset.GetComponent<X_CharacterAsset>();
		}



		// The note is visible only when the cached character is still the current player, is
		// within 2 units of this asset's bounds, and is not this asset itself.
		if(playerCharacterAsset != null && 
		asset.anatomy.GetBoundsDistance(playerCharacterAsset) < 2 && 
		playerCharacterAsset == game.assets.currentPlayerAsset && 
		asset != game.assets.currentPlayerAsset) 
		{
			SetVisible();
		}
		else
		{
			SetHide();
		}
	}

	private void SetVisible() 
	{
		targetScale = startScale;

		// Anchors at the asset's horizontal position but at the body centre's height, converted to
		// screen coordinates.
		Vector3 toAppear = new Vector3(asset.transform.position.x, asset.anatomy.bodyCenter.position.y, asset.transform.position.z);
		if(game.controls.cameras.activeCamera)	{
			transform.position = game.controls.cameras.activeCamera.WorldToScreenPoint(toAppear);
		}
	}

	private void SetHide() 
	{
		targetScale = Vector3.zero;
		// Hiding snaps straight to zero, while showing grows gradually through Scale.
		visual.transform.localScale = Vector3.zero;
	}


	private void Scale()
	{
		// A factor of 25*deltaTime closes about 0.42 of the remaining gap per frame at 60 fps, so
		// full size comes within a few frames.
		visual.transform.localScale = Vector3.Lerp(visual.transform.localScale, targetScale, 25*Time.deltaTime);
	}

	private void Pulsate() 
	{
		var scale = 1f;

		// Oscillates between 0.88 and 0.92, with one cycle roughly every 0.63 seconds.
		scale = 0.9f + Mathf.Sin(Time.time * 10)/50f;
		button.transform.localScale = new Vector3(scale, scale, scale);
		arrow.transform.localScale = new Vector3(scale, scale, scale);
	}

	public void OnPressed()
	{
		// Does nothing until Displaying has found a player character.
		if(playerCharacterAsset) {
			playerCharacterAsset.DoInteractiveAction(playerAction.actionType, this.asset);
		}
	}
}
