/*
 * Loads X_Item prefabs from asset bundles and caches them in loadedItems so each slug is fetched
 * once. GetAssetBundle checks bundles already held by AssetBundlesLoader, then loadedItems.
 * Otherwise it loads through AssetBundleManager in simulation mode, or downloads the bundle with
 * UnityWebRequest and Unity's cache. The item is yielded as the coroutine's last value for
 * ReturnDataCoroutine callers. Batch loads run side by side through TalnovoCoroutineSyncer, each
 * loaded asset pulls in its loot items recursively, and LoadListOfAssets follows the assets with
 * their starting powers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssetBundles;
using System.IO;
using UnityEngine.Networking;

public class TalnovoAssetBundles : MonoBehaviour
{
    public List<PackItem> allTalnovoAssets = new List<PackItem>();
    public List<PackItem> allTalnovoPowers = new List<PackItem>();

    public IEnumerator loadAllRequiredAssetBundles;
    public IEnumerator loadAllRequiredPowerBundles;

    Game game;
    /// <summary>
    /// Holds asset names whose remote download is under way, so a second request for the same name
    /// yields nothing instead of downloading again.
    /// </summary>
    public HashSet<string> allLoadedBundles = new HashSet<string>();
    /// <summary>
    /// Items loaded so far; GetLoadedItemBySlug searches it to skip repeat loads, and it only
    /// shrinks through ClearLoadedItems.
    /// </summary>
    public List<X_Item> loadedItems = new List<X_Item>();

    public string allAssetsJSON;
    public string allPowersJSON;

    /// <summary>
    /// Every load that LoadAllRequiredAssetBundles prepares is appended here, and the whole list is
    /// handed to the syncer.
    /// </summary>
    List<IEnumerator> operations = new List<IEnumerator>();

    IEnumerator getAssetBundleInSimulationModeRoutine;
    IEnumerator getPowerBundleInSimulationModeRoutine;
    IEnumerator getRemoteAssetBundleRoutine;
    IEnumerator getRemotePowerBundleRoutine;

    bool isInitialized = false;

    public void Initialization(Game game){
        this.game = game;
        AssetBundleManager.SetSourceAssetBundleURL (game.assetBundleRemotePath);

        StartCoroutine (AssetBundleManagerInitialization ());

        allLoadedBundles.Clear ();
    }

    IEnumerator AssetBundleManagerInitialization(){
        // Outside simulation mode the manager is not initialized and isInitialized stays false;
        // remote downloads do not wait on it.
        if (!game.AssetBundleSimulationMode())
            yield break;
        var initializeRequest = AssetBundleManager.Initialize();
        if (initializeRequest != null)
            yield return StartCoroutine(initializeRequest);

        isInitialized = true;
    }

    /// <summary>
    /// Three sources are tried in order: a bundle already held by AssetBundlesLoader (by the raw
    /// slug), an item in loadedItems (by the normalized slug), then a fresh load. The caller reads
    /// the item as the last value yielded, so each branch yields it right before ending.
    /// </summary>
    public IEnumerator GetAssetBundle(PackItem packAsset){
        X_Item loadedItem = null;

        AssetBundle alreadyLoadedAssetBundle = AssetBundlesLoader.assetBundlesLoader.GetLoadedAssetBundleByName (packAsset.slug);
        if (alreadyLoadedAssetBundle != null) {
            var assetGameObject = alreadyLoadedAssetBundle.LoadAsset<GameObject> (packAsset.assetName);
            loadedItem = assetGameObject.GetComponent<X_Item> ();
            yield return loadedItem;
            yield break;
        }

        loadedItem = GetLoadedItemBySlug (Core.CheckAssetBundleSlug (packAsset.slug));
        if (loadedItem != null) {
            yield return loadedItem;
            yield break;
        }

        ReturnDataCoroutine getAssetBundleRoutine = null;

        if (game.AssetBundleSimulationMode()) {
            getAssetBundleRoutine = new ReturnDataCoroutine (game, GetAssetBundleInSimulationMode (packAsset));
        } else {
            getAssetBundleRoutine = new ReturnDataCoroutine (game, GetRemoteAssetBundle (packAsset));
        }

        // Waits for the chosen loader, then re-yields its result so callers of this coroutine see
        // the same final value.
        yield return getAssetBundleRoutine.coroutine;
        yield return getAssetBundleRoutine.result;
        getAssetBundleRoutine = null;
    }

    IEnumerator GetAssetBundleInSimulationMode(PackItem packAsset) {
        // Each pass starts another initialization attempt; loads issued before the first one
        // completes wait here.
        while (!isInitialized)
            yield return StartCoroutine (AssetBundleManagerInitialization ());

        // Load asset from assetBundle.
        AssetBundleLoadAssetOperation request = AssetBundleManager.LoadAssetAsync (Core.CheckAssetBundleSlug (packAsset.slug), Core.CheckAssetName (packAsset.assetName), typeof(GameObject));
        if (request == null) {
            Debug.LogWarning ("Request failed!");
            yield break;
        }
        yield return StartCoroutine(request);

        GameObject gObj = request.GetAsset<GameObject>();
        if (gObj == null){
            // A missing prefab is logged with its slug and aborts the coroutine with an exception.
            Debug.LogError (packAsset.slug);
            throw new System.Exception();
        }

        X_Item gObjItemComponent = gObj.GetComponent<X_Item> ();

        AssetBundleManager.UnloadAssetBundle (packAsset.slug);
        Resources.UnloadUnusedAssets();
        yield return gObjItemComponent;
    }

    IEnumerator GetRemoteAssetBundle(PackItem packAsset) {

        // A second request for an asset name that is still downloading ends here without yielding
        // an item.
        if (allLoadedBundles.Contains (packAsset.assetName))
            yield break;

        allLoadedBundles.Add (packAsset.assetName);

        bool hasError = false;

        X_Item gObjItemComponent = null;

        while (!Caching.ready)
            yield return null;

        // Builds base/version/slug: with version 7 the bundle is read from BaseDownloadingURL/7/
        // followed by the slug after Core.CheckAssetBundleSlug.
        string assetBundleBaseDownloadPath = Path.Combine (AssetBundleManager.BaseDownloadingURL, Game.assetBundleVersion.ToString());
        string assetBundlePath = Path.Combine (assetBundleBaseDownloadPath, Core.CheckAssetBundleSlug(packAsset.slug));

        string assetBundleUri = new System.Uri (assetBundlePath).AbsoluteUri;

        // When the current version is not cached and the asset is x_blueprint, a cached copy of
        // the previous version causes the entire cache to be cleared before downloading, not just
        // that bundle.
        if (!Caching.IsVersionCached (assetBundleUri, Game.assetBundleVersion)) {
            Debug.Log ("No cached version found for this asset: "+packAsset.assetName);
            if (packAsset.assetName.Equals ("x_blueprint")) { //This is used to clear the cache when the player has downloaded a bigger part of Talnovo
                if (Caching.IsVersionCached (assetBundleUri, Game.assetBundleVersion - 1)) {
                    Debug.LogError ("Clearing Cache to free up space because previous version found of AssetBundle "+packAsset.assetName);
                    Caching.ClearCache ();
                }
            }
        }

        // The version number keys Unity's cache, so a version that is already cached loads without
        // downloading; a CRC of 0 skips the checksum check.
        UnityWebRequest www = UnityWebRequest.GetAssetBundle (assetBundleUri, (uint)Game.assetBundleVersion, 0);

        yield return www.Send();

        if(string.IsNullOrEmpty(www.error)) {
            if ((www.downloadHandler as DownloadHandlerAssetBundle).isDone) {
                AssetBundle bundle = null;
                try{
                    // Reading assetBundle can throw; the error is logged and bundle stays null, so
                    // no item is produced.
                    bundle = (www.downloadHandler as DownloadHandlerAssetBundle).assetBundle;
                }
                catch(System.Exception ex){
                    Debug.LogWarning ("Error while getting Asset Bundle: The AssetBundle "+packAsset.assetName+": "+ex.ToString());
                }
                if (bundle){
                    AssetBundleRequest assetBundleRequest = bundle.LoadAssetAsync (Core.CheckAssetName(packAsset.assetName));
                    yield return assetBundleRequest;
                    GameObject gObj = assetBundleRequest.asset as GameObject;
                    // The bundle stays loaded and is registered with AssetBundlesLoader, which is
                    // how the first check in GetAssetBundle finds it next time.
                    AssetBundlesLoader.assetBundlesLoader.currentlyLoadedAssetBundles.Add (bundle);
                    bundle = null;
                    gObjItemComponent = gObj != null ? gObj.GetComponent<X_Item> () : null;
                }
            }
        }else{
            Debug.LogWarning ("Couldn't load "+assetBundleUri +": "+www.error);
            hasError = true;
        }

        www.Dispose ();
        www = null;
        // Removing the name lets a later request for the same asset try again, whether or not this
        // attempt succeeded.
        allLoadedBundles.Remove (packAsset.assetName);
        System.GC.Collect ();
        Resources.UnloadUnusedAssets();

        // A network error yields null; otherwise the X_Item is yielded, which is still null if the
        // bundle or prefab could not be read.
        if (hasError)
            yield return null;
        else
            yield return gObjItemComponent;
    }

    /// <summary>
    /// Normalizes slug and asset name on creation so later comparisons match those done through
    /// Core.CheckAssetBundleSlug.
    /// </summary>
    public PackItem CreatePackItem(string slug, string assetName, string title){
        PackItem newPackItem = new PackItem ();
        newPackItem.slug = Core.CheckAssetBundleSlug (slug);
        newPackItem.assetName = Core.CheckAssetName (assetName);
        newPackItem.title = title;

        return newPackItem;
    }

    /// <summary>
    /// Each finished load advances both web view progress bars by 10, even when the load produced
    /// no item.
    /// </summary>
    public IEnumerator LoadAllRequiredAsset(PackItem packAsset){
        
        ReturnDataCoroutine loadAssetRoutine = new ReturnDataCoroutine (game, game.assets.talnovoAssetBundles.GetAssetBundle (packAsset));
        yield return loadAssetRoutine.coroutine;

        if (TalnovoWebView.talnovoWebView) {
            TalnovoWebView.talnovoWebView.webview.EvaluatingJavaScript ("Talnovo.app.openGameController.addGameLoadingProgress(10)");
            TalnovoWebView.talnovoWebView.webview.EvaluatingJavaScript ("Talnovo.app.openPackController.addPackLoadingProgress(10)");
        }

        yield return CheckAndAddItem ((X_Item)loadAssetRoutine.result);
    }

    /// <summary>
    /// Within one call, a repeated asset name is logged and dropped and already loaded slugs are
    /// skipped, so two entries named Tree load once. The queued loads then run concurrently, and
    /// this waits until every one has finished.
    /// </summary>
    public IEnumerator LoadAllRequiredAssetBundles (List<PackItem> requiredPackAssets){

        List<string> packNames = new List<string> ();

        foreach (PackItem packAsset in requiredPackAssets) {

            bool packNameHasBeenCounted = packNames.Contains (packAsset.assetName);

            if (!packNameHasBeenCounted) {

                packNames.Add(packAsset.assetName);

                X_Item alreadyLoadedItem = GetLoadedItemBySlug (Core.CheckAssetBundleSlug(packAsset.slug));
                if (alreadyLoadedItem != null) {
                    continue;
                }
                operations.Add (LoadAllRequiredAsset (packAsset));
            } else {
                Debug.LogError ("Pack already exists: " + packAsset.assetName);
            }
        }
        yield return StartCoroutine (TalnovoCoroutineSyncer.Instance.DoSimultaneously (operations));
    }

    /// <summary>
    /// Records a loaded item and, for an X_Asset, loads each loot item not yet loaded, recursing so
    /// that loot of loot is loaded too. Loot items load one after another, and a null item or empty
    /// loot slug is skipped.
    /// </summary>
    IEnumerator CheckAndAddItem(X_Item item){

        if(item == null)
            yield break;

        loadedItems.Add (item);

        if(!(item is X_Asset))
            yield break;
            
        X_Asset asset = (item as X_Asset);
        if(asset.allLoot == null)
            yield break;

        foreach (Loot l in asset.allLoot) {
            if(string.IsNullOrEmpty(l.itemSlug))
                continue;

            X_Item alreadyLoadedAsset = GetLoadedItemBySlug (Core.CheckAssetBundleSlug(l.itemSlug));
            if (alreadyLoadedAsset != null) {
                continue;
            }

            PackItem packAsset = new PackItem ();
            packAsset.slug = l.itemSlug;
            // Loot only carries a slug, so the asset name is derived from it: gold_coin becomes
            // Gold_Coin.
            packAsset.assetName = SlugToTitleCase(l.itemSlug);

            ReturnDataCoroutine loadAssetRoutine = new ReturnDataCoroutine (game, game.assets.talnovoAssetBundles.GetAssetBundle (packAsset));
            yield return loadAssetRoutine.coroutine;

            yield return CheckAndAddItem ((X_Item)loadAssetRoutine.result);
        }
    }

    /// <summary>
    /// Merges scene items, then inventory items, keeping the first item for each normalized slug. A
    /// scene item therefore wins over an inventory item with the same slug, and duplicates within
    /// either array are dropped too.
    /// </summary>
    public List<PackItem> DefineRequiredPackItems(PackItem[] sceneAssets, PackItem[] inventoryAssets){

        List<PackItem> tempItems = new List<PackItem> ();

        foreach (PackItem packAssetFromScene in sceneAssets) {

            bool alreadyAdded = false;
            foreach (PackItem packAssetAlreadyAdded in tempItems) {

                if (Core.CheckAssetBundleSlug (packAssetAlreadyAdded.slug).Equals (Core.CheckAssetBundleSlug(packAssetFromScene.slug))) {
                    alreadyAdded = true;
                    break;
                }
            }

            if(!alreadyAdded)
                tempItems.Add (packAssetFromScene);
        }

        foreach (PackItem inventoryPackAsset in inventoryAssets) {
            bool alreadyAdded = false;
            foreach (PackItem packAssetAlreadyAdded in tempItems) {

                if (Core.CheckAssetBundleSlug (packAssetAlreadyAdded.slug).Equals (Core.CheckAssetBundleSlug(inventoryPackAsset.slug))) {
                    alreadyAdded = true;
                    break;
                }
            }

            if(!alreadyAdded)
                tempItems.Add (inventoryPackAsset);
        }

        return tempItems;
    }

    public TalnovoAssetBundles UnloadLoadedItems(){
        
        return this;
    }

    /// <summary>
    /// Only empties the cache list and sweeps unused assets; it returns this so calls can be
    /// chained.
    /// </summary>
    public TalnovoAssetBundles ClearLoadedItems(){
        loadedItems.Clear ();

        Resources.UnloadUnusedAssets();

        return this;
    }

    /// <summary>
    /// Returns the first loaded item whose slug matches exactly, or null for a null or empty slug
    /// or when nothing matches.
    /// </summary>
    public X_Item GetLoadedItemBySlug(string slug){
        if (string.IsNullOrEmpty (slug))
            return null;
        
        foreach (X_Item loadedItem in loadedItems) {
            if (loadedItem.slug == slug) {
                return loadedItem;
            }
        }

        return null;
    }

    /// <summary>
    /// Prefers the catalogue entry with this exact slug; otherwise builds a new item whose asset
    /// name is the title-cased slug and whose title is unset.
    /// </summary>
    public PackItem CreatePackItemFromSlug(string slug){
        foreach (PackItem packItem in allTalnovoAssets) {
            if (packItem.slug == slug) {
                return packItem;
            }
        }

        PackItem pi = new PackItem ();
        pi.slug = slug;
        pi.assetName = SlugToTitleCase (pi.slug);

        return pi;
    }

    /// <summary>
    /// Loads the listed assets, then gathers the starting powers of every X_Asset in loadedItems,
    /// including ones from earlier calls. It matches them against allTalnovoPowers, drops duplicate
    /// slugs and loads them, and only then sets up the inventory UI with toInventoryAssets.
    /// </summary>
    public IEnumerator LoadListOfAssets(List<PackItem> loadAssets, PackItem[] toInventoryAssets){

        loadAllRequiredAssetBundles = game.assets.talnovoAssetBundles.LoadAllRequiredAssetBundles (loadAssets);
        yield return game.StartCoroutine (loadAllRequiredAssetBundles);

        List<PackItem> getPackAssetPowers = new List<PackItem> ();
        foreach (X_Item xItem in game.assets.talnovoAssetBundles.loadedItems) {
            if ((xItem is X_Asset)) {
                X_Asset asset = (xItem as X_Asset);
                foreach (string powerSlug in asset.startingPowers) {

                    foreach (PackItem allTalnovoPower in game.assets.talnovoAssetBundles.allTalnovoPowers) {
                        if (allTalnovoPower.slug == powerSlug) {
                            getPackAssetPowers.Add(allTalnovoPower);
                        }
                    }
                }
            }
        }

        //Loading Powers
        PackItem[] packAssetsPowers = getPackAssetPowers.ToArray ();
        List<PackItem> requiredPowers = game.assets.talnovoAssetBundles.DefineRequiredPackItems (new PackItem[0], packAssetsPowers);
        loadAllRequiredPowerBundles = game.assets.talnovoAssetBundles.LoadAllRequiredAssetBundles (requiredPowers);
        yield return game.StartCoroutine (loadAllRequiredPowerBundles);

        //Update inventory UI
        game.gui.GetGuiEditor ().editorButtons.inventory.SetupAssetInventory (toInventoryAssets);
    }

    /// <summary>
    /// Uppercases the first character and each character after an underscore, leaving the
    /// underscores in place, so red_sports_car becomes Red_Sports_Car. A null slug gives an empty
    /// string.
    /// </summary>
    public static string SlugToTitleCase(string slug)
    {
        if(slug == null)
            return string.Empty;

        char[] title = slug.ToCharArray();

        for(int i = 0; i < title.Length; i++)
        {
            if(i == 0 || (i > 0 && title[i - 1] == '_'))
            {
                title[i] = char.ToUpper(title[i]);
            }
        }

        return new string(title);
    }
}
