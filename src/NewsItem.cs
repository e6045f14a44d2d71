/*
 * Serializable news record filled by JsonUtility, which matches these public field names to keys
 * of the JSON object.
 */
using UnityEngine;

[System.Serializable]
public class NewsItem {
	public string idSlug;
	public string title;
	public string imageUrl;
	public string text;
}
