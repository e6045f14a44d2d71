/*
 * Shows gained points as one large display for big awards and as pooled small popups tied to a
 * scene transform. Both paths play a sound and are skipped on victory or failure screens or when
 * zero points are given. The large one is also skipped while showingPoinzBig is set. Small popups
 * come from the pool, or are instantiated and initialized when it is empty, and return through
 * PoinzSmallToPool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GetPoinzOverlay : Panel
{
	private Game game;

	// PoinzSmall pool
	private List<PoinzSmall> poinzSmallPool = new List<PoinzSmall>();


	public PoinzSmall poinzSmallPrefab;

	public bool showingPoinzBig { get; set; }

	public PoinzBig poinzBig;
	
	public void Initialization(Game game)
	{
		this.game = game;

		poinzBig.Initialization(game);
		// Activated here so the overlay is live once initialized.
		gameObject.SetActive(true);
	}

	IEnumerator showAddedPoinzRoutine;

	public void OnSubStateChange()
	{
		// Dont show poinz big when swapped to victory screen
		if(game.gui.guiSubState == GuiSubState.playVictory || game.gui.guiSubState == GuiSubState.editorVictory || 
			game.gui.guiSubState == GuiSubState.playFailure || game.gui.guiSubState == GuiSubState.editorFailure)	{
			// Hides a large display already on screen when the state moves to an end screen, while
			// ShowAddedPoinzBig blocks new ones.
			poinzBig.gameObject.SetActive(false);
		}
	}



	public void ShowAddedPoinzBig(int poinz) 
	{
		// Dont show poinz big when swapped to victory screen
		if(game.gui.guiSubState == GuiSubState.playVictory || game.gui.guiSubState == GuiSubState.editorVictory || 
			game.gui.guiSubState == GuiSubState.playFailure || game.gui.guiSubState == GuiSubState.editorFailure)	{
			return;
		}

		// While the large display is marked as showing, further big awards are dropped, not
		// queued.
		if(showingPoinzBig) {
			return;
		}

		if(poinz == 0) {
			return;
		}

		SoundManager.Instance.Play2DClip(game.assets.styleAsset.bigPoinzSound, false);
		
		poinzBig.DoPoinzBig(poinz);
	}

	public void ShowAddedPoinzSmall(int poinz, Transform target) 
	{
		// Dont show poinz small when swapped to victory screen
		if(game.gui.guiSubState == GuiSubState.playVictory || game.gui.guiSubState == GuiSubState.editorVictory || 
			game.gui.guiSubState == GuiSubState.playFailure || game.gui.guiSubState == GuiSubState.editorFailure)	{
			return;
		}

		if(poinz == 0) {
			return;
		}

		SoundManager.Instance.Play2DClip(game.assets.styleAsset.smallPoinzSound, false);

		PoinzSmall spawnedAddPoinz = null;
		// Reuses the first pooled instance; returns are appended, so the one handed back earliest
		// is reused first.
		if(poinzSmallPool.Count > 0) {
			spawnedAddPoinz = poinzSmallPool[0];
			poinzSmallPool.Remove(spawnedAddPoinz);
		} else {
			spawnedAddPoinz = Instantiate(poinzSmallPrefab);
			// Parenting this way can alter the local scale, so it is reset to one.
			spawnedAddPoinz.transform.SetParent(transform);
			spawnedAddPoinz.transform.localScale = Vector3.one;
			// Only new instances are initialized, and pooled ones keep their earlier setup.
			spawnedAddPoinz.Initialization(game);
		}

		spawnedAddPoinz.DoPoinzSmall(poinz, target);
	}

	private IEnumerator ShowAddedPoinzroutine()
	{
		FadeIn(1f);
		yield return new WaitForSeconds(0.5f);
		FadeOut(0f);
	}

	/// <summary>
	/// Adds poinz small back into the pool.
	/// </summary>
	/// <param name="poinz">Poinz.</param>
	public void PoinzSmallToPool(PoinzSmall poinz) 
	{
		// A returned popup is deactivated and waits here for the next ShowAddedPoinzSmall.
		poinzSmallPool.Add(poinz);
		poinz.gameObject.SetActive(false);
	}
}
