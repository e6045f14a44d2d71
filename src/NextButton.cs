/*
 * Pages the community list by lowering currentLoadGamesOffset by scenesPerPage, for example from
 * 20 to 10 with 10 per page. It then starts the load routine with that offset and starts the
 * loading indicator.
 */
using UnityEngine;

public class NextButton : CommunityNavButton {
	public override void OnClick () {
		base.OnClick ();
		int currentOffset = game.gui.guiScenes.community.currentLoadGamesOffset;
		int nextOffset = currentOffset - game.gui.guiScenes.community.scenesPerPage;
		game.gui.guiScenes.community.currentLoadGamesOffset = nextOffset;
		loadGamesRoutine = game.gui.guiScenes.community.LoadGamesRoutine (nextOffset, postFormAction);
		game.StartCoroutine (loadGamesRoutine);
		StartLoading ();
	}
}
