using UnityEngine;
using UnityEngine.UI;

public class GUIEditor : Panel
{
	private Game 		game;

	public EditorButtons        editorButtons;
	public ShareScene           shareScene;
	public Panel                editorPlay;
	public EditorPlayStopButton editorPlayStopButton;
	public EditorVictory        guiVictory;
	public EditorFailure        guiFailure;
	public ExitToMainMenuButton exitToMainMenuButton;

	/* ******************************	INITIALIZATION 	****************************** */
	public void Initialization(Game game)
	{
		this.game = game;
		
		//panels
		this.editorButtons.Initialization(game);
		this.shareScene.Initialization(game);
		
		//button
		this.editorPlayStopButton.Initialization(game);
		this.exitToMainMenuButton.Initialization(game);
		
		//display score elements
		this.guiVictory.Initialization(game);
		this.guiFailure.Initialization(game);
	}		
	//display the utilities in the editor (cancel share button and stuff)
	public void DisplayUtilities()
	{
		editorButtons.FadeOut();
		shareScene.FadeIn();
	}
	
	//display the tools and the title in the editor
	public void DisplayEditor()
	{
		editorButtons.FadeIn();
		shareScene.FadeOut();
	}
}
