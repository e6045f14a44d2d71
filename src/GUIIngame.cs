/*
 * Keeps the in-game score and its label, and creates health bars for assets. Score changes count
 * only in the two play substates. The score is reset to zero on entering those substates and on
 * snapshot restore, and the label is hidden whenever the score is not above zero. Initialization
 * must run first, because the substate checks read the game's GUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIIngame : Panel
{
	Game 		game;
	
	public Text victory;
	public Text failure;
	public Text scoreText;

	public Transform ingameOn3D;
	public float score {get;set;}

	public IngameTimer ingameTimer;

	/* ******************************	INITIALIZATION 	****************************** */
	public void Initialization (Game game)
	{
		this.game = game;
		ingameTimer.Initialization(game);
	}
	public void OnRestoreSnapshot()
    {
		SetScore(0);
    }
	//called from GUI
	public void OnSubstateChange()
	{
		ingameTimer.OnSubstateChange();
		
		// Entering either play substate resets the score to 0, which hides the label; any other
		// substate hides it directly.
		if(game.gui.guiSubState == GuiSubState.playPlay || game.gui.guiSubState == GuiSubState.editorPlay)
		{
			SetScore(0);
		}
		else
		{
			scoreText.enabled = false;
		}
	}
	public void SetScore(float s)
	{
		score = s;
		DrawScore(score);
		
	}
	public void Score(float s)
	{
		if(game.gui.guiSubState != GuiSubState.playPlay && game.gui.guiSubState != GuiSubState.editorPlay)
			return;


		// Deltas are summed and floored at zero: a score of 3 with Score(-5) gives -2, which is
		// clamped to 0, so the label hides.
		score += s;
		if(score < 0)
			score = 0;
		
		DrawScore(score);
	}
	void DrawScore(float score)
	{
		scoreText.text = string.Empty + score.ToString();
		scoreText.enabled = score > 0 ? true : false;
	}
	
	public GameObject guiCooldownPrefab;
	
	public Transform healthBars;
	public GameObject healthBarPrefab;
	public HealthBar AddHealthBar(X_Asset asset)
	{
		GameObject prefabInstance = GameObject.Instantiate(healthBarPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		// Passing false keeps the prefab's local layout under the health bar container instead of
		// its world pose.
		prefabInstance.transform.SetParent(healthBars, false);
		HealthBar healthBar = prefabInstance.GetComponent<HealthBar>();
		healthBar.Initialization(game, asset);

		return healthBar;
	}
}
