/*
 * Serializable classes shaped for Unity's JsonUtility, which maps public fields by name: game and
 * pack records from the API, and savegame entries. SavegameListWrapper exists because JsonUtility
 * cannot serialize a bare list at the top level, so the list goes inside an object field.
 * JsonController itself is an empty component.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/* Class to represent the game data of the API.
 * It has to be serializable for Unity JSON Utility to work
 */
[Serializable]
public class GameData {
    public int ID;
    public string scene_data;
    public string author;
    public string title;
	public string description;
    public int plays;
	public int likes;
	public int highscore;
	public int author_id;
}

[Serializable]
public class PackData {
	public int ID;
	public string slug;
}

[Serializable]
public class TalnovoWebviewSavegame {
	public string ID;
	public string timestamp;
	public string basepack;
	public string base64Screenshot;

	public TalnovoWebviewSavegame(string ID, string timestamp, string basepack, string base64Screenshot) {
		this.ID = ID;
		this.timestamp = timestamp;
		this.basepack = basepack;
		this.base64Screenshot = base64Screenshot;
	}
}

[Serializable]
public class SavegameListWrapper {
	/// <summary>
	/// The constructor replaces this initial list with its argument, which may be null.
	/// </summary>
	public List<TalnovoWebviewSavegame> savegames = new List<TalnovoWebviewSavegame>();

	public SavegameListWrapper(List<TalnovoWebviewSavegame> savegames) {
		this.savegames = savegames;
	}
}

public class JsonController : MonoBehaviour {
}
