using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class Inventory : MonoBehaviour {

	private Game game;
	public List<InventoryItem> assetInventoryItems = new List<InventoryItem>();
	public List<InventoryItem> rewardInventoryItems = new List<InventoryItem>();

	public AssetInventoryItem assetInventoryItemPrefab;
	public InventoryItems assetInventoryLayoutGroup;

	public NewUIDropItem dropItem;

	[HideInInspector]
	public RectTransform rect;

	public List<X_Asset> assetsPool = new List<X_Asset>();

	private List<string> powersCategoriesAdded = new List<string>();
	private List<PowersCategory> powersCategories = new List<PowersCategory>();
	public PowersCategory powersCategoryPrefab;

	private string platformDependentAssetBundleRemotePath;

	/// <summary>
	/// Returns this so initialization can be chained.
	/// </summary>
	public Inventory Initialization(Game game) {
		this.game = game;
		return this;
	}

	/// <summary>
	/// Sets up the asset inventory.
	/// </summary>
	/// <param name="inventoryAssets">Inventory assets.</param>
	public void SetupAssetInventory(PackItem[] inventoryAssets) {
		// Slugs with no loaded item are skipped, so the inventory may hold fewer entries than the
		// pack.
		foreach (PackItem packItem in inventoryAssets) {
			X_Item asset = game.assets.talnovoAssetBundles.GetLoadedItemBySlug(packItem.slug);

			if (asset == null) {
				continue;
			}

			bool isVisibleInInventory = true;
			// Non-asset items and assets flagged hideInInventory still get an entry, only
			// inactive, so they can be shown later.
			if (!(asset is X_Asset) || (asset is X_Asset && ((X_Asset)asset).hideInInventory)) {
				isVisibleInInventory = false;
			}
			InstantiateInventoryAsset(asset, isVisibleInInventory);
		}
	}

	/// <summary>
	/// Instantiates the inventory asset.
	/// </summary>
	/// <returns>The inventory asset.</returns>
	/// <param name="asset">Asset.</param>
	/// <param name="visibleInInventory">If set to <c>true</c> visible in inventory.</param>
	public X_Item InstantiateInventoryAsset(X_Item asset, bool visibleInInventory) {
		InventoryItem assetInventoryItem = null;
		#region Talnovo 2.0 Integration
		assetInventoryItem = Instantiate(assetInventoryItemPrefab);
		#endregion
		assetInventoryItem.Initialize(asset, game, assetInventoryLayoutGroup);
		// Scale is reset after reparenting because SetParent keeps world scale, which can leave
		// the item resized in the layout.
		assetInventoryItem.transform.SetParent(assetInventoryLayoutGroup.transform);
		assetInventoryItem.rect.localScale = Vector3.one;
		assetInventoryItems.Add(assetInventoryItem);
		assetInventoryItem.gameObject.SetActive(visibleInInventory);
		return asset;
	}

	/// <summary>
	/// Activates the hidden item in inventory.
	/// </summary>
	/// <param name="item">Item.</param>
	public void ActivateHiddenItemInInventory(InventoryItem item) {
		item.gameObject.SetActive(true);
	}

	/// <summary>
	/// Removes the item out of inventory.
	/// </summary>
	/// <param name="slug">Slug.</param>
	public void RemoveItemOutOfInventory(string slug) {
		// Assumes the slug exists; a null result makes the Destroy call throw.
		InventoryItem itemInInventory = GetInventoryItemBySlug(slug);

		Destroy(itemInInventory.gameObject);
		assetInventoryItems.Remove(itemInInventory);
	}

	/// <summary>
	/// Clears the asset inventory.
	/// </summary>
	/// <returns>The asset inventory.</returns>
	public Inventory ClearAssetInventory() {
		for (int i = 0; i < assetInventoryItems.Count; i++) {
			// Items that do not hold an X_Asset have no event audio to unload.
			X_Asset assetInInventory = assetInventoryItems[i].item as X_Asset;

			// Unload event audio.
			if (assetInInventory != null && assetInInventory._audio != null) {
				assetInInventory._audio.UnloadAudioClips();
			}

			Destroy(assetInventoryItems[i].gameObject);
		}

		// The list is cleared after the loop so indices stay valid while each entry is destroyed.
		assetInventoryItems.Clear();
		// Runs after destroying the entries so their no-longer-referenced textures and clips can
		// be freed.
		Resources.UnloadUnusedAssets();
		Debug.Log("Asset inventory cleared.");
		return this;
	}

	/// <summary>
	/// Gets the inventory item by slug.
	/// </summary>
	/// <returns>The inventory item by slug.</returns>
	/// <param name="slug">Slug.</param>
	public InventoryItem GetInventoryItemBySlug(string slug) {
		if (string.IsNullOrEmpty(slug)) {
			return null;
		}

		// Only the first match is returned if several entries share a slug.
		foreach (AssetInventoryItem item in assetInventoryItems) {
			if (item.slug == slug) {
				return item;
			}
		}

		return null;
	}

	/// <summary>
	/// Pressed collection.
	/// </summary>
	public void PressedCollectionButton() {
		game.gui.OpenCollection();
	}
}
