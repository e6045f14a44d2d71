using UnityEngine;

public class PreviousButton : CommunityNavButton {
	public override void OnClick () {
		base.OnClick ();
		int currentOffset = game.gui.guiScenes.community.currentLoadGamesOffset;
		// The previous page is reached by raising the offset by one page size, the opposite of
		// NextButton.
		int previousOffset = currentOffset + game.gui.guiScenes.community.scenesPerPage;
		game.gui.guiScenes.community.currentLoadGamesOffset = previousOffset;
		loadGamesRoutine = game.gui.guiScenes.community.LoadGamesRoutine (previousOffset, postFormAction);
		game.StartCoroutine (loadGamesRoutine);
		StartLoading ();
	}
}
