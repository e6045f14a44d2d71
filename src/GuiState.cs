/// <summary>
/// Top-level GUI screens, followed by the sub-states that separate pause, play, victory and failure
/// for the editor and for normal play.
/// </summary>
public enum GuiState {
	play = 0,
	editor = 1,
	user = 2,
	mainMenu = 3,
	landingPanel = 4,
	empty = 5,
	home = 6,
	never = 7,
}

public enum GuiSubState {
	editorPause = 0,
	editorActive = 1,
	editorPlay = 2,
	playPause = 3,
	playPlay = 4,
	editorVictory = 5,
	playVictory = 6,
	editorFailure = 7,
	playFailure = 8,
	empty = 9,
}
