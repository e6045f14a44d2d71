using UnityEngine;

public class StartingAssetPlacement : MonoBehaviour
{
    public X_Style styleAsset;

    /// <summary>
    /// Stores the current assets placement as default.
    /// Called from the style asset in the game manager.
    /// </summary>
    public void StoreStartingAssetsPlacement()
    {
        // Erases default assets list.
        this.styleAsset.startingAssets.Clear();

        // Stores all the current x_assets (instanced ones, most likely).
        X_Asset[] xAssets = this.transform.GetComponentsInChildren<X_Asset>();

        // Loops through all current x_assets...
        foreach (var xAsset in xAssets)
        {
            // Populates a data struct with the currents assets slug and placement.
            StartingAssetsListItem assetItem = new StartingAssetsListItem(xAsset.slug, xAsset.transform.position, xAsset.transform.rotation, xAsset.transform.localScale);

            // Adds the new entry to the list.
            this.styleAsset.startingAssets.Add(assetItem);
        }

        //Nullifies style asset to prevent them from persisting.
        this.styleAsset = null;
    }

    public void ClearStartingAssetsList()
    {
        this.styleAsset.startingAssets.Clear();
    }
}
