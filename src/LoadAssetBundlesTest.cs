using UnityEngine;
using System.Collections;

public class LoadAssetBundlesTest : MonoBehaviour {

	// Use this for initialization
	private IEnumerator Start () {
		// Test loader that reads an iOS bundle from next to the data folder.
		string url = string.Format("{0}/../AssetBundlesiOS/{1}", Application.dataPath, "feather_frenzy");
		Debug.Log(url);
		// Wait for the Caching system to be ready
		while (!Caching.ready) {
			yield return null;
		}

		// Load the AssetBundle file from Cache if it exists with the same version or download and store it in the cache
		WWW www = WWW.LoadFromCacheOrDownload(url, 1);
		yield return www;
		AssetBundle bundle = www.assetBundle;
	
		// Load the object asynchronously
		AssetBundleRequest request = bundle.LoadAssetAsync("x_car", typeof(GameObject));

		// Wait for completion
		yield return request;
		GameObject obj = request.asset as GameObject;

		Debug.Log(obj);
		Instantiate(obj);

		// Unload the AssetBundles compressed contents to conserve memory
		bundle.Unload(false); //true would make uninstantiated instances completely unintelligible!, which means we want to unload the AssetBundle w/o discarding the uninstantiated instances

		// Frees the memory from the web stream
		www.Dispose();
		www = null;
	}
}
