/*
 * Loads a collection's elements into the editor inventory. Each slug becomes a pack item, and
 * items not yet in the inventory are loaded one at a time. Inventory items missing from the
 * collection are then removed, except blueprints and styles. Finally the collection is closed, the
 * web view page is told that loading finished, and the web view is hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class CollectionOverlay : Panel
{
	private Game game;

	private bool isLoadingItems;
	
	public void Initialization(Game game)
	{
		this.game = game;
	}
	
	public void LoadGameElements(CollectionGameElements gameElements)
	{
		PackItem[] assetArray = new PackItem[gameElements.elements.Length];
		for (int i = 0; i < gameElements.elements.Length; i++)
		{
			PackItem asset = game.assets.talnovoAssetBundles.CreatePackItemFromSlug(gameElements.elements[i]);
			// Unknown slugs are logged and left as null entries, which the loading coroutine
			// skips.
			if (asset == null)
			{
				Debug.Log("[Pack Asset] Not found: " + gameElements.elements[i]);
			}
			assetArray[i] = asset;
		}

		game.StartCoroutine(LoadCollectionItems(assetArray));
	}
	
	private IEnumerator LoadCollectionItems(PackItem[] assetArray)
	{
		isLoadingItems = true;
		

		Inventory inventory = game.gui.GetGuiEditor().editorButtons.inventory;

		foreach (PackItem asset in assetArray)
		{
			if (asset == null)
			{
				continue;
			}
			if (inventory.GetInventoryItemBySlug(asset.slug) == null)
			{
				PackItem[] loadSpecificArray = new PackItem[] { asset };
				List<PackItem> loadSpecificList = new List<PackItem>();
				loadSpecificList.Add(asset);
				// Each call loads a single item and is awaited, so items load strictly one after
				// another.
				yield return game.assets.talnovoAssetBundles.StartCoroutine(game.assets.talnovoAssetBundles.LoadListOfAssets(loadSpecificList, loadSpecificArray));
			}
		}

		// Slugs are collected first and removed after the loop, so the inventory list is not
		// changed while it is being enumerated.
		List<string> removeItems = new List<string>();

		foreach (InventoryItem item in inventory.assetInventoryItems)
		{
			bool removeItem = true;
			foreach (PackItem asset in assetArray)
			{
				if (asset == null)
				{
					continue;
				}
				// Blueprint and style items are kept whatever the collection holds, but if every
				// entry is null this check never runs and all items are removed.
				if (asset.slug == item.slug || item.GetComponent<X_Blueprint>() != null || item.GetComponent<X_Style>() != null)
				{
					removeItem = false;
					break;
				}
			}

			if (removeItem)
			{
				removeItems.Add(item.slug);
			}
		}

		foreach(string slug in removeItems)
		{
			inventory.RemoveItemOutOfInventory(slug);
		}

		game.gui.CloseCollection();

		isLoadingItems = false;

		TalnovoWebView.talnovoWebView.webview.EvaluatingJavaScript("Talnovo.app.collection.loadElementsComplete()");
        TalnovoWebView.talnovoWebView.HideWebView();

	}
}

[System.Serializable]
public class CollectionGameElements
{
	public string[] elements;
}
