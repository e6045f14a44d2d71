/*
 * Checks that a normal start reaches the main menu's home panel with every listed overlay hidden,
 * and that a LoadMainMenu task with a panel tag survives a scene reload and opens that panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartupTests
{
	[Fact]
	public void StartUpReachesTheMainMenu()
	{
		Game game = Harness.Start();
		Assert.Empty(Engine.Exceptions);
		Assert.True(game.isInitialized);
		Assert.Equal(GuiState.mainMenu, game.gui.guiState);
		Assert.Same(game.gui.guiScenes.home, game.gui.mainMenuHeader.activePanel);
		Gui gui = game.gui;
		Assert.DoesNotContain(new Panel[] { gui.alertOverlay, gui.rewardsOverlay, gui.communityOverlay, gui.infoOverlay, gui.collectionOverlay, gui.loadingOverlay, gui.brandChannel }, overlay => overlay.gameObject.activeInHierarchy);
	}

	[Fact]
	public void LoadMainMenuTaskOpensThePanelOfItsTagAfterTheSceneRoundTrip()
	{
		Game first = Harness.Start();
		SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadMainMenu);
		SceneHandler.sceneHandler.SetMainMenuPanelTag("MainMenuPanelCommunity");
		SceneHandler.sceneHandler.CallSceneHandler();
		Assert.True(Harness.Until(() => Game.game != first && Game.game.isInitialized));
		Engine.Frames(5);
		Assert.Equal("Talnovo", SceneManager.GetActiveScene().name);
		Assert.Same(Game.game.gui.guiScenes.community, Game.game.gui.mainMenuHeader.activePanel);
		// Exactly one SceneHandler must exist after the reload, so the round trip does not leave a
		// duplicate handler.
		Assert.Single(Object.FindObjectsOfType<SceneHandler>());
	}
}
