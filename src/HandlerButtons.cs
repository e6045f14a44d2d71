/*
 * Runs the editor's handler buttons. It initializes the undo, remove, share and play buttons, and
 * each frame it pulses the flagged buttons and shows the call-help button while a blueprint exists
 * and is not done. Blueprint pause, resume and end calls only set the flags and visibility that
 * Update then uses, and drag events pass through to the remove button.
 */
using UnityEngine;
using UnityEngine.UI;

public class HandlerButtons : MonoBehaviour
{
	private Game game;

	public Transform		callHelp;
	public Transform		callHelpInside;
	public Transform		skipTutorial;
	public Transform		shareInside;
	public UndoButton       undoButton;
	public RemoveButton     removeButton;
	public ShareSceneButton shareSceneButton;
	public EditorPlayButton editorPlayButton;


	private bool callHelpPulsating = false;
	private bool sharePulsating = false;

    /* ******************************	INITIALIZATION 	****************************** */
    public void Initialization (Game game)
	{
		this.game = game;
		//set up controls
		undoButton.Initialization(game);
		removeButton.Initialization(game);
		shareSceneButton.Initialization(game);
		editorPlayButton.Initialization(game);
    }
	/* ******************************	UPDATE 	****************************** */
	void Update()
	{
		this.Pulsate();
		this.CheckCallHelpButton();
	}
	/* ******************************	INTERFACE INTERACTIONS	****************************** */
	//called from UI
	public void PressedSkipTutorial()
	{
		// Skipping only acts on a blueprint with an ambassador: all assets are removed, then the
		// blueprint is ended with false if it is still set.
		if(game.assets.blueprintAsset && game.assets.blueprintAsset.ambassador)
		{
			game.assets.RemoveAllAssets(false);
			if(game.assets.blueprintAsset)
				game.assets.blueprintAsset.EndBlueprint(false);
		}
	}
	public void SetSkipTutorial()
	{
		// The skip button shows only in editorActive while a blueprint is running and offers
		// skipping; in every other case it is hidden.
		if (game.gui.guiSubState == GuiSubState.editorActive && game.assets.blueprintAsset != null && game.assets.blueprintAsset.IsBlueprintRunning() && 
		    game.assets.blueprintAsset != null && game.assets.blueprintAsset.offerBlueprintSkipping
		    ){
			skipTutorial.gameObject.SetActive(true);
		}
		else{
			skipTutorial.gameObject.SetActive(false);
		}
	}
	//called from UI
	public void CallHelpButton()
	{
		game.assets.blueprintAsset.CallHelp(true);
	}
	//	PAUSE BLUEPRINT
	public void PauseBlueprint()
	{
		callHelpPulsating = true;
	}
	//	RESUME BLUEPRINT
	public void ResumeBlueprint()
	{
		callHelpPulsating = false;
	}
	//	END BLUEPRINT
	public void EndBlueprint()
	{
		// CheckCallHelpButton resets this every frame from IsBlueprintDone, so the button stays
		// hidden only while the blueprint reports done.
		callHelp.gameObject.SetActive (false);
		sharePulsating = true;
	}

	
	/* ******************************	UPDATE & GUI	****************************** */
	void CheckCallHelpButton()
	{
		callHelp.gameObject.SetActive(game.assets.blueprintAsset != null && !game.assets.blueprintAsset.IsBlueprintDone());
	}
	void Pulsate()
	{
		var pulsateValue = 1.0f;
		// Scale swings as 1 + sin(10t)/12, between about 0.917 and 1.083, with one full cycle
		// every 2π/10 ≈ 0.63 s.
		pulsateValue = 1.0f + Mathf.Sin (Time.time * 10.0f) / 12;
		
		if(callHelpPulsating == true)
		{
			callHelpInside.transform.localScale = new Vector3(pulsateValue, pulsateValue, pulsateValue);
		}
		if(sharePulsating == true)
		{
			shareInside.transform.localScale = new Vector3(pulsateValue, pulsateValue, pulsateValue);
		}
	}
	/* ******************************	EVENT HELPERS	****************************** */
	public void StartDragging()
	{
		removeButton.StartDragging();
	}

	public void StopDragging()
	{
		removeButton.StopDragging();
	}

}
