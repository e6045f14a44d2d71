// The start: does what the engine does when it opens the first scene, then runs frames.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static int Main(string[] args)
	{
		int frames = int.MaxValue;
		int i = Array.IndexOf(args, "--frames");
		if (i >= 0 && i + 1 < args.Length)
			frames = int.Parse(args[i + 1]);
		Scenes.Register();
		SceneManager.LoadScene("Talnovo");
		int frame = 0;
		for (; frame < frames && !Engine.QuitRequested; frame++)
			Engine.Frame();
		Console.WriteLine("[Host] stopped after " + frame + " frames" + (Engine.QuitRequested ? " (quit)" : ""));
		if (Game.game)
			Console.WriteLine("[Host] GUI state: " + Game.game.gui.guiState + ", main menu panel: " + (Game.game.gui.mainMenuHeader.activePanel ? Game.game.gui.mainMenuHeader.activePanel.name : "none"));
		return 0;
	}
}
