/*
 * Maintains a row of icon images inside a layout group, one per added X_Asset, and removes them by
 * asset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StackedItems : MonoBehaviour {

    public StackedItem stackedItemPrefab;

    public LayoutGroup stackedItemsContainer;

    private List<StackedItem> stackedItems = new List<StackedItem>();


    public StackedItem AddStackedItem( X_Asset asset )
    {
        StackedItem current = Instantiate(stackedItemPrefab);

        current.correspondingAsset = asset;

        current.transform.SetParent(stackedItemsContainer.transform);
        // Scale is reset after parenting because SetParent keeps the world transform by default,
        // which can change the local scale.
        current.transform.localScale = Vector3.one;

        current.image.sprite = asset.icon;

        stackedItems.Add(current);

        return current;
    }

    public StackedItems RemoveStackedItem( X_Asset asset )
    {
        foreach(StackedItem stackedItem in stackedItems)
        {
            if(stackedItem.correspondingAsset == asset)
            {
                Destroy(stackedItem.gameObject);

                stackedItems.Remove(stackedItem);

                // Stops after the first match; removing from the list and then continuing the
                // foreach would throw.
                break;
            }
        }
        return this;
    }

    public StackedItems RemoveAllStackedItems()
    {
        foreach(StackedItem stackedItem in stackedItems)
        {
            Destroy(stackedItem.gameObject);
        }
        // Every object is destroyed first, then the list is emptied in one step.
        stackedItems.Clear();
        return this;
    }

}
