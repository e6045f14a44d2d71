/*
 * Holds one instance across scene loads as a static singleton, along with a list of asset bundles
 * that can be unloaded all at once or searched by name. Initialization runs its body only once per
 * component. The first component to initialize becomes the static instance and is kept through
 * scene changes, while later ones only mark themselves initialized.
 */
using System.Collections.Generic;
using UnityEngine;

public class AssetBundlesLoader : MonoBehaviour
{
    public static AssetBundlesLoader assetBundlesLoader;

    private bool isInitialized;

    public List<AssetBundle> currentlyLoadedAssetBundles = new List<AssetBundle>();

    public void Initialization()
    {
        if (isInitialized == true)
        {
            return;
        }

        if (assetBundlesLoader == null)
        {
            assetBundlesLoader = this;
            DontDestroyOnLoad(gameObject);
        }

        isInitialized = true;
    }

    public void UnloadAllLoadedAssetbundles()
    {
        foreach (AssetBundle assetBundle in currentlyLoadedAssetBundles)
        {
            if (assetBundle != null)
            {
                // Passing true also destroys every object that was loaded from the bundle, not
                // only the bundle itself.
                assetBundle.Unload(true);
            }
        }
        currentlyLoadedAssetBundles.Clear();
    }

    public AssetBundle GetLoadedAssetBundleByName(string slug)
    {
        AssetBundle assetBundleToReturn = null;

        foreach (AssetBundle currentlyLoadedAssetBundle in currentlyLoadedAssetBundles)
        {
            // Returns the first bundle whose name matches, or null when none does.
            if (currentlyLoadedAssetBundle.name == slug)
            {
                assetBundleToReturn = currentlyLoadedAssetBundle;
                break;
            }
        }

        return assetBundleToReturn;
    }
}
