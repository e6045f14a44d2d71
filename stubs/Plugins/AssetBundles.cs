// Stand-in for Unity's AssetBundleManager demo scripts (AssetBundles namespace); loads answer the engine stand-in's blank placeholder.
using System.Collections;
using UnityEngine;

namespace AssetBundles
{
	public abstract class AssetBundleLoadOperation : IEnumerator
	{
		public object Current { get { return null; } }

		// Done at once: the placeholder needs no download.
		public bool MoveNext()
		{
			return false;
		}

		public void Reset()
		{
		}
	}

	public class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
	{
		string assetName;

		public AssetBundleLoadAssetOperation(string assetName)
		{
			this.assetName = assetName;
		}

		// The game only loads GameObjects, which is what the engine stand-in's Resources.Load answers.
		public T GetAsset<T>() where T : Object
		{
			return Resources.Load(assetName) as T;
		}
	}

	public class AssetBundleManager : MonoBehaviour
	{
		public static string BaseDownloadingURL { get; set; }

		public static void SetSourceAssetBundleURL(string absolutePath)
		{
			BaseDownloadingURL = absolutePath;
		}

		// No manifest to fetch, so nothing to wait for.
		public static AssetBundleLoadOperation Initialize()
		{
			return null;
		}

		public static AssetBundleLoadAssetOperation LoadAssetAsync(string assetBundleName, string assetName, System.Type type)
		{
			return new AssetBundleLoadAssetOperation(assetName);
		}

		public static void UnloadAssetBundle(string assetBundleName)
		{
		}
	}
}
