/*
 * Animates an end-of-game status panel: ShowStatus restarts three coroutines on the game object,
 * which grow the headline text, scale the background up from zero and pop the buttons in one after
 * another. Restarting stops any previous run first, so repeated calls don't fight over the same
 * font size or scale. The donate button is shown only for save games from one base pack, and a
 * scene post id can be stored and read back.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class GameStatus : Panel
{
	protected Game game;

	private IEnumerator showStatusRoutine;
	private IEnumerator backgroundRoutine;

	public Text victoryText;
	public Text scoreText;
	public Image background;
	public PlayAgainButton playAgainButton;
	public TalnovoButton cancelButton;
	private IEnumerator buttonsRoutine;
	public DonateButton donateButton;
	private float defaultTextSize = 1f;

	protected List<TalnovoButton> buttons = new List<TalnovoButton>();
	private List<IEnumerator> buttonRoutines = new List<IEnumerator>();

	private int scenePostId = -1;

	public virtual void Initialization(Game game)
	{
		this.game = game;
		// The font size set in the inspector is the animation's end value.
		defaultTextSize = victoryText.fontSize;
		if (playAgainButton)
		{
			playAgainButton.Initialization(game);
			buttons.Add(playAgainButton);
		}
		if (cancelButton)
		{
			cancelButton.Initialization(game);
			buttons.Add(cancelButton);
		}
		if (donateButton != null) {
			donateButton.Initialization(game);
		}
	}

	public virtual void ShowStatus()
	{
		if (buttonsRoutine != null)
		{
			game.StopCoroutine(buttonsRoutine);
		}
		buttonsRoutine = ButtonsRoutine();
		game.StartCoroutine(buttonsRoutine);
				
		if (showStatusRoutine != null)
		{
			game.StopCoroutine(showStatusRoutine);
		}
		showStatusRoutine = ShowStatusRoutine();
		game.StartCoroutine(showStatusRoutine);

		if (backgroundRoutine != null)
		{
			game.StopCoroutine(backgroundRoutine);
		}

		// With no restored save game the base pack stays empty, so the donate button is hidden.
		if (donateButton != null) {
			string basePack = string.Empty;
			SaveGame currentSaveGame = game.sceneController.GetCurrentRestoredSavegame();
			if (currentSaveGame != null) {
				basePack = currentSaveGame.basePack;
			}
			if (basePack == "rednose_frenzy") {
				donateButton.Toggle(true);
			}
			else {
				donateButton.Toggle(false);
			}
		}

		backgroundRoutine = BackgroundRoutine();
		game.StartCoroutine(backgroundRoutine);
	}
	
	private IEnumerator ShowStatusRoutine()
	{
		float counter = 0;
		float scale = 0;
		// The font grows as scale squared plus one over about a third of a second, since counter
		// advances 3 per second; for example a default size of 40 at scale 0.5 gives 40 * 0.25 + 1
		// = 11. The step after the loop sets the exact default size.
		victoryText.fontSize = 1;
		while (counter < 1f)
		{
			scale = Mathfx.Berp(0, 1, counter);
			victoryText.fontSize = Mathf.RoundToInt(defaultTextSize * Mathf.Pow(scale, 2)) + 1;
			counter += Time.deltaTime * 3f;
			yield return null;
		}
		scale = 1;
		counter = 1f;
		victoryText.fontSize = Mathf.RoundToInt(defaultTextSize * scale);
	}

	private IEnumerator BackgroundRoutine()
	{
		float counter = 0;
		float scale = 0;
		background.rectTransform.localScale = Vector3.zero;
		while (counter < 1f)
		{
			scale = Mathfx.Berp(0, 1, counter);
			// Cubing the eased scale keeps the background small early on; the loop lasts about a
			// quarter second and the step after it ends at exactly one.
			background.rectTransform.localScale = new Vector2(Mathf.Pow(scale, 3), Mathf.Pow(scale, 3));
			counter += Time.deltaTime * 4;
			yield return null;
		}
		scale = 1;
		counter = 1f;
		background.rectTransform.localScale = Vector2.one;
	}

	private IEnumerator ButtonsRoutine()
	{
		// Earlier per-button animations are stopped first so they can't overwrite the reset to
		// zero scale.
		foreach (IEnumerator buttonRoutine in buttonRoutines)
		{
			game.StopCoroutine(buttonRoutine);
		}
		buttonRoutines.Clear();

		ResetButtons();
		// Buttons wait half a second, then start 0.025 s apart in list order: with both buttons
		// assigned, play-again starts at 0.525 s and cancel at 0.55 s.
		yield return new WaitForSeconds(0.5f);
		foreach (TalnovoButton currentButton in buttons)
		{
			yield return new WaitForSeconds(0.025f);
			IEnumerator currentButtonRoutine = ButtonRoutine(currentButton);
			game.StartCoroutine(currentButtonRoutine);
			buttonRoutines.Add(currentButtonRoutine);
		}
	}

	private IEnumerator ButtonRoutine(TalnovoButton button)
	{
		float counter = 0;
		float scale = 0;
		while (counter < 1)
		{
			scale = Mathfx.Berp(0, 1, counter);
			button.rect.localScale = new Vector2(Mathf.Pow(scale, 2), Mathf.Pow(scale, 2));
			counter += Time.deltaTime * 4;
			yield return null;
		}
		scale = 1;
		counter = 1;
		button.rect.localScale = new Vector2(Mathf.Pow(scale, 2), Mathf.Pow(scale, 2));
	}

	private void ResetButtons()
	{
		foreach (TalnovoButton currentButton in buttons)
		{
			currentButton.rect.localScale = Vector2.zero;
		}
	}

	public void SetScenePostId(int scenePostId) {
		this.scenePostId = scenePostId;
	}

	public int GetScenePostId() {
		return scenePostId;
	}
}
