using System;

/// <summary>
/// One asset-bundle entry: the bundle slug, the asset loaded from it, and the title shown.
/// </summary>
[Serializable]
public class PackItem
{
	public string slug;
	public string assetName;
	public string title;
}
