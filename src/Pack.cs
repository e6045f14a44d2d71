using System;
using UnityEngine;

/// <summary>
/// A pack the game offers: its cover, the assets that go into the inventory, and the style and
/// blueprint that are loaded with it. Goes to the next scene as JSON (SceneHandler.SetPackString).
/// </summary>
[Serializable]
public class Pack
{
	public string slug;
	public string title;
	public Texture2D cover;
	public PackItem[] assets;
	public string styleAssetSlug;
	public string blueprintAssetSlug;
}
