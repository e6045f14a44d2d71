// Stand-in for UnityEngine.Application, SystemInfo, Caching and Debug (engine not available here).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
		LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int targetFrameRate = -1;
		public static string lastOpenedUrl;
		public static List<string> openedUrls = new List<string>();
		public static List<string> externalCalls = new List<string>();

		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "TalnovoData");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string dataPath {
			get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); }
		}

		/// <summary>
		/// The URL is only recorded in lastOpenedUrl and openedUrls, and nothing is opened, unlike
		/// Unity, which hands it to the system browser or handler.
		/// </summary>
		public static void OpenURL(string url)
		{
			lastOpenedUrl = url;
			openedUrls.Add(url);
		}

		public static void ExternalCall(string functionName, params object[] args)
		{
			externalCalls.Add(functionName);
		}

		/// <summary>
		/// This only raises Engine.QuitRequested for the host to act on, where Unity's player shuts
		/// down.
		/// </summary>
		public static void Quit()
		{
			Engine.QuitRequested = true;
		}
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier = MachineId();

		static string MachineId()
		{
			uint h = 2166136261;
			foreach (char c in Environment.MachineName + "/" + Environment.UserName) h = (h ^ c) * 16777619;
			return "device" + h.ToString("x8");
		}
	}

	public static class Caching
	{
		public static bool ready = true;
		public static HashSet<string> cachedVersions = new HashSet<string>();

		public static bool IsVersionCached(string url, int version)
		{
			return cachedVersions.Contains(url + "#" + version);
		}

		public static bool ClearCache()
		{
			cachedVersions.Clear();
			return true;
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild = false;

		public static void Log(object message) { Console.Out.WriteLine(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Warnings and errors are written to standard output exactly like Log, with no log type or
		/// stack trace attached, unlike Unity's console.
		/// </summary>
		public static void LogWarning(object message) { Log(message); }
		public static void LogError(object message) { Log(message); }

		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
	}
}
