/*
 * Looks up text by numeric id in an English or a German dictionary. German selects the German
 * table, and every other language falls back to the English one.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalizedStrings : MonoBehaviour {
	Dictionary<int, string> englishStrings = new Dictionary<int, string> {
		{ 1, "Build your game" }
	};

	Dictionary<int, string> germanStrings = new Dictionary<int, string> {
		{ 1, "Baue dein eigenes Spiel" }
	};


	/// <summary>
	/// An id missing from the chosen table makes the dictionary indexer throw KeyNotFoundException.
	/// For example, id 2 fails in both languages, because each table holds only id 1.
	/// </summary>
	public string GetLocalizedString(int id, SystemLanguage localizedLanguage) {
		switch (localizedLanguage) {
			case SystemLanguage.English:
				return englishStrings[id];
			case SystemLanguage.German:
				return germanStrings[id];
			default:
				return englishStrings[id];
		}
	}
}
