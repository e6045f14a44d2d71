/*
 * Tracks every placed asset in the scene and keeps a pool of deactivated ones for reuse, along
 * with the single blueprint and style items and the player-controlled assets. Creation goes
 * through AddAsset, which takes a pooled instance by slug or clones a prefab, registers it in the
 * assets list and fires the create hooks. Removal releases equipment holders and powers and then
 * either destroys the asset or returns it to the pool. Most queries are linear scans of the assets
 * list. Initialization must run first, since nearly every method reaches the game through the
 * stored reference.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class X_Assets : MonoBehaviour {

    private Game game;

    public List<X_Asset> assets = new List<X_Asset>();
    public List<X_Asset> assetsPool = new List<X_Asset>();

    public Transform assetsPoolTransform;

    public X_Asset currentPlayerAsset;
    public List<X_Asset> playerAssets = new List<X_Asset>();
    public X_CharacterAsset.Fraction currentPlayerFraction = X_CharacterAsset.Fraction.Good;

    [HideInInspector]
    public List<ActionHook> onCreateAsset = new List<ActionHook>();
    [HideInInspector]
    public List<ActionHook> onDeleteAsset = new List<ActionHook>();

    [HideInInspector]
    public X_Blueprint blueprintAsset;
    [HideInInspector]
    public X_Style styleAsset;

    [HideInInspector]
    public Material assetFadedMaterial;
    public Material assetHighlightedMaterial;
    public TalnovoAssetBundles talnovoAssetBundles;

    /// <summary>
    /// Layer indices are looked up by name in Initialization and shared through static fields;
    /// Unity returns -1 for a layer name that does not exist.
    /// </summary>
    public static int AssetLayer;
    public static int AssetDragLayer;
    public static int GroundLayer;

    public EquipmentHolder activatedEquipmentHolder { get; set; }

    /// <summary>
    /// Recomputed every frame in Update; true while at least one asset's anatomy reports that it is
    /// moving.
    /// </summary>
    public bool assetsAreMoving { get; set; }

    /// <summary>
    /// Stores the game reference that later calls depend on and initializes the asset bundles
    /// before any asset can be looked up by slug.
    /// </summary>
    public void Initialization(Game game) {
        this.game = game;
        talnovoAssetBundles.Initialization(game);

        GroundLayer = LayerMask.NameToLayer("Ground");
        AssetLayer = LayerMask.NameToLayer("X_Asset");
        AssetDragLayer = LayerMask.NameToLayer("X_Asset_Dragging");
    }

    public void OnStateChange() {

    }

    /// <summary>
    /// Passes the GUI's current sub-state to each registered asset; pooled assets are not in the
    /// list and get no update.
    /// </summary>
    public void OnSubStateChange() {
        foreach (X_Asset asset in this.assets) {
            asset.OnSubStateChange(this.game.gui.guiSubState);
        }
    }

    void Update() {
        // The scan stops at the first moving asset, so one moving asset is enough to set the flag.
        var anyAssetMoving = false;
        foreach (X_Asset asset in this.assets) {
            if (asset.anatomy && asset.anatomy.moving) {
                anyAssetMoving = true;
                break;
            }
        }
        this.assetsAreMoving = anyAssetMoving;
    }

    /// <summary>
    /// Builds each starting asset from the editor inventory entry that matches its slug; entries
    /// whose slug is not in the inventory are skipped without notice.
    /// </summary>
    public void CreateStartingAssets(List<StartingAssetsListItem> startingAssets) {
        foreach (StartingAssetsListItem startingAsset in startingAssets) {
            var invItem = this.game.gui.GetGuiEditor().editorButtons.inventory.GetInventoryItemBySlug(startingAsset.slug);
            if (invItem != null) {
                var invItemAsAsset = (X_Asset)invItem.item;
                var asset = this.AddAsset(invItemAsAsset, startingAsset.position, startingAsset.slug);

                asset.NotifyInitialRotation(startingAsset.rotation);

                // The scale goes into the target, the created value and the transform, so the
                // asset starts at that size with nothing left to animate.
                asset.targetScale = startingAsset.scale;
                asset.createdScale = startingAsset.scale;
                asset.transform.localScale = startingAsset.scale; // directly, because we need it in the Save-Game

                // Assets that cannot be moved get a kinematic rigidbody, so physics forces do not
                // shift them.
                if (!asset.moveable && asset._rigidbody != null) {
                    asset._rigidbody.isKinematic = true;
                }
            }
        }
    }

    /// <summary>
    /// The delete hooks fire one second later, after the asset has already left the assets list and
    /// been pooled or destroyed.
    /// </summary>
    IEnumerator ManuallyDeletedDelay(X_Asset asset) {
        yield return new WaitForSeconds(1);
        Core.TriggerHooks(this.onDeleteAsset, new object[] { asset });
    }

    /// <summary>
    /// Same as RemoveAsset, except that it also schedules the delayed delete hooks.
    /// </summary>
    public void AssetManuallyDeleted(X_Asset asset) {
        StartCoroutine(ManuallyDeletedDelay(asset));
        if (asset.anatomy != null) {
            foreach (var equipmentHolder in asset.anatomy.allEquipmentHolders) {
                equipmentHolder.OnRemove();
            }
        }
        this.RemoveOneAsset(asset);
    }

    public void RemoveAsset(X_Asset asset) {
        if (asset.anatomy != null) {
            foreach (var equipmentHolder in asset.anatomy.allEquipmentHolders) {
                equipmentHolder.OnRemove();
            }
        }
        this.RemoveOneAsset(asset);
    }

    /// <summary>
    /// Turns off the gizmos, strips the asset's powers and its equipment circles, then drops it
    /// from the assets list. Ambassador assets are destroyed; every other asset goes to the pool
    /// for reuse by slug.
    /// </summary>
    private void RemoveOneAsset(X_Asset asset) {
        this.game.gui.GetGuiEditor().editorButtons.gizmos.SwitchOnOff(false);
        if (asset.powers) {
            asset.powers.RemoveAllPowers();
        }
        if (asset.anatomy) {
            foreach (EquipmentHolder equipmentHolder in asset.anatomy.allEquipmentHolders) {
                this.game.gui.GetGuiEditor().editorButtons.equipmentCircles.RemoveEquipmentCircle(equipmentHolder.equipmentCircle);
            }
        }
        asset.OnRemove();
        this.assets.Remove(asset);
        if (asset.GetComponent<X_Ambassador>() != null) {
            Destroy(asset.gameObject);
        }
        else {
            this.AddToAssetsPool(asset);
        }
    }

    /// <summary>
    /// Takes a save-game snapshot before anything is removed, and leaves the style and blueprint
    /// assets in place.
    /// </summary>
    public void RemoveAllAssets(bool itemsOnly = false) {
        this.game.saveGameController.CreateSnapshot();
        if (this.game.gui.GetGuiEditor().editorButtons.gizmos != null) {
            this.game.gui.GetGuiEditor().editorButtons.gizmos.SwitchOnOff(false);
        }
        // The assets are copied to a separate list first because RemoveAsset changes this.assets,
        // and changing a List while iterating it with foreach throws an InvalidOperationException.
        var assetsToRemove = new List<X_Asset>();
        foreach (var asset in this.assets) {
            if (asset.GetComponent<X_Style>() == null && asset.GetComponent<X_Blueprint>() == null) {
                assetsToRemove.Add(asset);
            }
        }
        foreach (var assetToRemove in assetsToRemove) {
            this.RemoveAsset(assetToRemove);
        }
        // Frees resources that nothing references any more once the removed assets are gone.
        Resources.UnloadUnusedAssets();
        this.game.gui.communityOverlay.NotifyAllAssetsRemoved();
    }




    /// <summary>
    /// Returns the first pooled instance with this slug, or null, which tells AddAsset to clone a
    /// prefab instead.
    /// </summary>
    public X_Asset GetPooledAsset(string slug) {
        foreach (var a in this.assetsPool) {
            if (a.slug == slug) {
                return a;
            }
        }
        return null; 
    }

    /// <summary>
    /// A generated id is used when the id is -1. Every call makes a new instance and replaces the
    /// stored blueprint reference.
    /// </summary>
    public X_Blueprint AddBlueprint(X_Blueprint blueprint, int id = -1, bool initialize = true) {
        if (id == -1) {
            id = Core.CreateUniqueInt();
        }
        var asset = Instantiate(blueprint) as X_Blueprint;
        if (initialize) {
            asset.Initialization(this.game, id);
        }
        asset.transform.parent = this.transform;

        blueprintAsset = asset;
        return asset;
    }

    /// <summary>
    /// Only one style is kept: if one already exists it is returned as is, and the arguments are
    /// ignored.
    /// </summary>
    public X_Style AddStyle(X_Style style, int id = -1, bool initialize = true) {
        if (this.styleAsset) {
            return this.styleAsset;
        }
        if (id == -1) {
            id = Core.CreateUniqueInt();
        }
        var asset = Instantiate(style) as X_Style;
        if (initialize) {
            asset.Initialization(this.game, id);
        }
        asset.transform.parent = this.transform;

        styleAsset = asset;
        return asset;
    }

    /// <summary>
    /// Reuses a pooled instance with the same slug when one exists, and otherwise clones the given
    /// prefab. When the pool is used, the asset argument is not used.
    /// </summary>
    public X_Asset AddAsset(X_Asset asset, Vector3 position, string slug, int id = -1, bool initialize = true) {
        // An id of -1 means "new": a generated id replaces it, while a saved id can be passed in
        // to keep it.
        if (id == -1) {
            id = Core.CreateUniqueInt();
        }

        // Each coordinate is limited to ±99999; for example (150000, 2, -5) becomes (99999, 2,
        // -5).
        position.x = Mathf.Clamp(position.x, -99999f, 99999f);
        position.y = Mathf.Clamp(position.y, -99999f, 99999f);
        position.z = Mathf.Clamp(position.z, -99999f, 99999f);

        X_Asset newAsset = this.GetPooledAsset(slug);
        if (newAsset == null) {
            newAsset = Instantiate(asset);
        }
        else {
            Debug.Log("[Assets Pool] Asset loaded from pool: " + newAsset.name);
            // A pooled instance leaves the pool and is reactivated before it is positioned and
            // registered again.
            this.assetsPool.Remove(newAsset);
            newAsset.gameObject.SetActive(true);
        }
        newAsset.transform.position = position;

        // The asset joins the list before Initialization runs, so lookups such as GetAssetById can
        // already find it while it initializes.
        this.assets.Add(newAsset);
        if (initialize) {
            newAsset.Initialization(this.game, id);
        }
        newAsset.transform.parent = this.transform;

        object[] parameters = { newAsset };
        // Create hooks run only after the asset is positioned, initialized and parented.
        Core.TriggerHooks(this.onCreateAsset, parameters);

        Analytics.CustomEvent("AddAsset", new Dictionary<string, object>
        {
            { "addedAssetName", newAsset.name }
        });

        return newAsset;
    }


    /// <summary>
    /// Uses the loaded bundle item for the slug as the prefab rather than the given asset, then
    /// copies the source's powers. Each equipped item is found by id, cloned recursively and
    /// equipped into the holder with the same index, so source and clone must have the same holder
    /// layout.
    /// </summary>
    public X_Asset CloneAsset(X_Asset asset, Vector3 position, string slug, int id = -1, bool initialize = true) {
        X_Asset newAsset = this.AddAsset((X_Asset) this.game.assets.talnovoAssetBundles.GetLoadedItemBySlug(slug), position, slug, id, initialize);

        foreach (X_Power existingPower in asset.powers.powers) {
            newAsset.powers.AddPower(existingPower);
        }

        for (var i = 0; i < asset.anatomy.allEquipmentHolders.Length; i++) {
            var eq = asset.anatomy.allEquipmentHolders[i];

            foreach (var itemInHolder in eq.stackedItems) {
                var actualItem = this.game.assets.GetAssetById(itemInHolder.id);
                if (actualItem == null) {
                    Debug.LogWarning("equipment is null!");
                    continue;
                }
                newAsset.anatomy.allEquipmentHolders[i].Equip(this.CloneAsset(actualItem, position, actualItem.slug));
            }
        }
        return newAsset;
    }

    /// <summary>
    /// The check string is a component type name passed to GetComponent; the first asset that has
    /// the component is returned.
    /// </summary>
    public X_Asset CheckIfAssetExists(string check) {
        foreach (X_Asset asset in this.assets) {
            if (asset.GetComponent(check)) {
                return asset;
            }
        }
        return null;
    }

    public bool CheckIfAssetIsPlayerAsset(X_Asset check) {
        foreach (X_Asset asset in this.playerAssets) {
            if (asset == check) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only active, living assets with a powers component are considered; every matching power is
    /// collected, so one asset can contribute several.
    /// </summary>
    public List<X_WinWhenPassedInTime> CheckIfAssetWithWinWhenPassedInTimePowerExists() {
        var assets = new List<X_WinWhenPassedInTime>();
        foreach (X_Asset asset in this.assets) {
            if (asset.powers && asset.gameObject.activeInHierarchy && !asset.isDead) {
                foreach (X_Power power in asset.powers.powers) {
                    if (power is X_WinWhenPassedInTime) {
                        assets.Add(power as X_WinWhenPassedInTime);
                    }
                }
            }
        }
        return assets;
    }

    public List<X_Asset> CheckIfAssetWithPowerExists(string check) {
        var assets = new List<X_Asset>();
        foreach (X_Asset asset in this.assets) {
            if (asset.powers && asset.gameObject.activeInHierarchy && !asset.isDead) {
                foreach (X_Power power in asset.powers.powers) {
                    if (power.slug == check) {
                        // Keeps each asset in the result at most once, even if it holds the same
                        // power more than once.
                        if (!assets.Contains(asset)) {
                            assets.Add(asset);
                            continue;
                        }
                    }
                }
            }
        }
        return assets;
    }

    /// <summary>
    /// True when an active asset holds the power and at least one of its holders has stacked items;
    /// unlike the searches above, dead assets are not excluded.
    /// </summary>
    public bool CheckIfAssetWithPowerAndEquipmentExists(string check) {
        foreach (X_Asset asset in this.assets) {
            if (asset.powers && asset.gameObject.activeInHierarchy) {
                foreach (X_Power power in asset.powers.powers) {
                    if (power.slug == check) {
                        foreach (var equipmentHolder in asset.anatomy.allEquipmentHolders) {
                            if (equipmentHolder.stackedItems.Count > 0) {
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Notifies both the old and the new player asset. The fraction falls back to Good when the new
    /// asset has no character component or when it is null.
    /// </summary>
    public void SetPlayerAsset(X_Asset playerAsset) {
        var previousPlayerAsset = this.currentPlayerAsset;
        this.currentPlayerAsset = playerAsset;
        if (previousPlayerAsset) {
            previousPlayerAsset.NotifyPlayerNote();
        }
        if (this.currentPlayerAsset) {
            X_CharacterAsset characterAsset = this.currentPlayerAsset.GetComponent<X_CharacterAsset>();
            this.currentPlayerFraction = (characterAsset ? characterAsset.fraction : X_CharacterAsset.Fraction.Good);
            this.currentPlayerAsset.NotifyPlayerNote();
        }
    }

    /// <summary>
    /// Controls on the old asset stop before the switch and controls on the new asset start after
    /// it, so the two are never both running.
    /// </summary>
    public void ChangeCurrentPlayerAsset(X_Asset fromAsset, X_Asset toAsset) {
        fromAsset.SetSomeCurrentControls();
        if (fromAsset.activeControls) {
            fromAsset.activeControls.StopControls();
        }
        this.SetPlayerAsset(toAsset);
        toAsset.SetSomeCurrentControls();
        if (toAsset.activeControls) {
            toAsset.activeControls.StartControls();
        }
    }


    /// <summary>
    /// The new asset becomes the player only if no player asset is set yet and SetAsPlayer is true.
    /// The play button is enabled in every case.
    /// </summary>
    public void AddPlayerAsset(X_Asset playerAsset, bool SetAsPlayer) {
        this.playerAssets.Add(playerAsset);
        if (this.game.assets.currentPlayerAsset == null && SetAsPlayer) {
            this.SetPlayerAsset(playerAsset);
        }
        this.EnablePlayButton(true);
    }

    /// <summary>
    /// When the current player asset is removed, control passes to the most recently added
    /// remaining one. When none remain, the player is cleared and the play button is hidden.
    /// </summary>
    public void RemovePlayerAsset(X_Asset playerAsset) {
        this.playerAssets.Remove(playerAsset);
        if (playerAsset == this.currentPlayerAsset) {
            if (this.playerAssets.Count > 0) {
                this.SetPlayerAsset(this.playerAssets[this.playerAssets.Count - 1]);
            }
            else {
                this.SetPlayerAsset(null);
                this.EnablePlayButton(false);
            }
        }
    }

    private void EnablePlayButton(bool onOff) {
        this.game.gui.GetGuiEditor().editorButtons.handlerButtons.editorPlayButton.gameObject.SetActive(onOff);
    }

    /// <summary>
    /// Shows the equipment circle on every holder of other assets that accepts the given asset.
    /// Nothing is shown if that asset is locked or blocked from being equipped.
    /// </summary>
    public void DisplayAllEquipmentPossibilities(X_Asset other) {
        if (other.isBlockedToEquip || other.isLocked) {
            return;
        }
        foreach (X_Asset asset in this.assets) {
            if (asset != other && asset.anatomy) {
                foreach (EquipmentHolder equipmentHolder in asset.anatomy.allEquipmentHolders) {
                    if (equipmentHolder.CheckEquipmentMatchWithOther(other) != X_Asset.EquipType.None) {
                        equipmentHolder.ShowEquipmentCircleOnOff(true);
                    }
                }
            }
        }
    }

    public void HideAllEquipmentPossibilities() {
        foreach (X_Asset asset in this.assets) {
            if (!asset.anatomy) {
                continue;
            }
            foreach (EquipmentHolder equipmentHolder in asset.anatomy.allEquipmentHolders) {
                equipmentHolder.ShowEquipmentCircleOnOff(false);
            }
        }
    }

    /// <summary>
    /// The asset being dragged is told whether a holder is now active, so it can change its
    /// behaviour while over that holder.
    /// </summary>
    public void SetActivatedEquipmentHolder(EquipmentHolder holder) {
        this.activatedEquipmentHolder = holder;
        if (this.game.controls.selectAndDrag.draggedAsset) {
            this.game.controls.selectAndDrag.draggedAsset.SmallAssetDown(holder != null);
        }
    }

    /// <summary>
    /// The break leaves only the inner loop, so when several player assets hold the same power
    /// slug, the last one in the list is returned.
    /// </summary>
    public X_Asset CheckIfUniquePowerAlreadyExists(X_Power power) {
        X_Asset playerAsset = null;
        foreach (X_Asset _playerAsset in this.playerAssets) {
            foreach (X_Power _power in _playerAsset.powers.powers) {
                if (_power.slug == power.slug) {
                    playerAsset = _playerAsset;
                    break;
                }
            }
        }
        return playerAsset;
    }

    public X_Asset GetAssetById(int id) {
        foreach (X_Asset asset in this.assets) {
            if (asset.id == id) {
                return asset;
            }
        }
        return null;
    }

    /// <summary>
    /// The blueprint and style are checked before the assets list, because they are not stored in
    /// it.
    /// </summary>
    public X_Item GetItemById(int id) {
        if (this.blueprintAsset) {
            if (this.blueprintAsset.id == id)
                return this.blueprintAsset;
        }
        if (this.styleAsset) {
            if (this.styleAsset.id == id)
                return this.styleAsset;
        }
        return this.GetAssetById(id);
    }

    public X_Asset GetAssetBySlug(string slug) {
        foreach (X_Asset asset in this.assets) {
            if (asset.slug == slug) {
                return asset;
            }
        }
        return null;
    }

    /// <summary>
    /// Assets that sit in a stack are left out unless includeStacked is true.
    /// </summary>
    public List<X_Asset> GetAssetsBySlug(string slug, bool includeStacked = false) {
        var assets = new List<X_Asset>();
        foreach (X_Asset asset in this.assets) {
            if (asset.slug == slug) {
                if (asset.isInStack && !includeStacked) {
                    continue;
                }
                assets.Add(asset);
            }
        }
        return assets;
    }

    /// <summary>
    /// An empty slug matches any asset. For example, with assets 3 and 5 units away and a slug that
    /// only the farther one has, the farther one is returned; with no matching asset the result is
    /// null.
    /// </summary>
    public X_Asset GetClosestAssetOfTypeToPoint(Vector3 point, string slug = "") {
        X_Asset closestAsset = null;
        float lowestDistance = Mathf.Infinity;
        foreach (X_Asset asset in this.assets) {
            if (Vector3.Distance(asset.transform.position, point) < lowestDistance) {
                if (slug == string.Empty || slug == asset.slug) {
                    lowestDistance = Vector3.Distance(asset.transform.position, point);
                    closestAsset = asset;
                }
            }
        }
        return closestAsset;
    }

    public delegate void GetIconCallback(Texture2D iconTexture);
    /// <summary>
    /// The callback runs only on success; on an error the message is logged and the callback is not
    /// called. LoadImageIntoTexture resizes the 128x128 texture to the image's own size.
    /// </summary>
    public IEnumerator GetIconRoutine(string url, GetIconCallback iconCallback) {
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null) {
            Texture2D tex = new Texture2D(128, 128, TextureFormat.ARGB32, false);
            www.LoadImageIntoTexture(tex);
            www.Dispose();
            www = null;
            iconCallback(tex);
        }
        else {
            Debug.Log(www.error);
        }
    }

    /// <summary>
    /// Recycle resets the asset before it is deactivated and parked under the pool transform, where
    /// GetPooledAsset can find it by slug.
    /// </summary>
    public void AddToAssetsPool(X_Asset asset) {
        asset.Recycle();
        asset.gameObject.SetActive(false);
        this.assetsPool.Add(asset);
        asset.transform.parent = this.assetsPoolTransform;
    }

    /// <summary>
    /// Casts a ray down up to 2000 units against the ground-and-assets mask. From y=50 over a
    /// ground hit at y=3 it returns 3, and it returns 0 when nothing is hit.
    /// </summary>
    public float FindFlatBelowHeight(Vector3 origin) {
        RaycastHit hitInfo;

        float groundHeight = 0f;

        if (Physics.Raycast(origin, Vector3.down, out hitInfo, 2000f, this.game.controls.selectAndDrag.groundAndAssets)) {
            groundHeight = hitInfo.point.y;
        }

        return groundHeight;
    }
}
