using System;
using System.Collections.Generic;
using System.Net.Http;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game from the host's first scene on a fresh data folder, with the server stand-in
// in-process behind GAME_SERVER_URL (or offline).
public static class Harness
{
	static WebApplication server;

	public static string ServerUrl
	{
		get
		{
			if (server == null)
			{
				server = GameServer.Create("http://127.0.0.1:0");
				server.Start();
			}
			return server.Urls.First();
		}
	}

	public static void Reset(bool online = true)
	{
		Engine.Reset();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", online ? ServerUrl : null);
		string data = Path.Combine(Path.GetTempPath(), "talnovo-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(data);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", data);
	}

	public static Game Start(bool online = true, int frames = 30)
	{
		Reset(online);
		Scenes.Register();
		SceneManager.LoadScene("Talnovo");
		Engine.Frames(frames);
		return Game.game;
	}

	// Posts a form to the server stand-in: its own answer is the expected value (its state persists across tests in a run).
	public static string Post(string path, params string[] fields)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		for (int i = 0; i < fields.Length; i += 2)
			form[fields[i]] = fields[i + 1];
		using (HttpClient http = new HttpClient())
			return http.PostAsync(ServerUrl + path, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
	}

	public static bool Until(Func<bool> done, int maxFrames = 600)
	{
		return Engine.RunUntil(done, maxFrames);
	}
}
