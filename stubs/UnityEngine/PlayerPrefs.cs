// Stand-in for UnityEngine.PlayerPrefs (engine not available here); kept in PlayerPrefs.json under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine {

	public static class PlayerPrefs {
		// Values are stored as "i:", "f:" or "s:" followed by the value, so each key keeps its type.
		static Dictionary<string, string> prefs = new Dictionary<string, string>();
		static string loadedPath;

		static Dictionary<string, string> Prefs {
			get {
				string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				if (path != loadedPath) {
					loadedPath = path;
					prefs = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
				}
				return prefs;
			}
		}

		static void Set(string key, string value) {
			Prefs[key] = value;
			Write();
		}

		static string Get(string key, string type) {
			string value;
			if (Prefs.TryGetValue(key, out value) && value.StartsWith(type)) {
				return value.Substring(2);
			}
			return null;
		}

		/// <summary>
		/// Every SetString, SetInt and DeleteAll calls this, so each change rewrites the whole file
		/// at once. Unity instead keeps changes in memory until PlayerPrefs.Save is called or the
		/// application quits.
		/// </summary>
		static void Write() {
			Directory.CreateDirectory(Path.GetDirectoryName(loadedPath));
			File.WriteAllText(loadedPath, JsonSerializer.Serialize(prefs, new JsonSerializerOptions { WriteIndented = true }));
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

		public static void SetString(string key, string value) { Set(key, "s:" + value); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, "s:") ?? defaultValue; }

		public static void SetInt(string key, int value) { Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture)); }
		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue) {
			string value = Get(key, "i:");
			return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
		}

		public static void DeleteAll() {
			Prefs.Clear();
			Write();
		}
	}
}
