/*
 * Round-trips a SpecificSettings object through JsonUtility JSON and reads it back as the base
 * SomeSettings type, then logs the recovered id.
 */
using UnityEngine;

public class TestTestTest : MonoBehaviour
{
	// Use this for initialization
	void Start () {
		SpecificSettings specificSettings = new SpecificSettings(12, "My Settings");
		var json = JsonUtility.ToJson(specificSettings);

		// JsonUtility skips JSON fields that the target type lacks, so name is dropped while id,
		// 12, carries over.
		SomeSettings default_settings = JsonUtility.FromJson<SomeSettings>(json);

		Debug.Log(default_settings.id);
	}
}

[System.Serializable]
public class SomeSettings
{
	public int id;

	public SomeSettings(int id)
	{
		this.id = id;
	}
}

[System.Serializable]
public class SpecificSettings : SomeSettings
{
	public string name;

	public SpecificSettings(int id, string name) : base(id)
	{
		this.name = name;
	}
}
