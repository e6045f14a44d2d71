/*
 * Holds a dragged inventory image, setting up its power connector only when the item is a power.
 * It can move itself under another parent while being dragged, then return to the same parent and
 * sibling position.
 */
using UnityEngine;

public class DragHelper : NewUIImage {

    Game game;
    public NodeConnector powerIndex;
    X_Asset lookAtTarget;
    bool lookAt;
    public float expandSpeed=3f;
    bool isCollapsing;

    Quaternion targetRotation = Quaternion.identity;

    Transform initialParent;
    int initialSiblingIndex;

    public void Initialization(Game game,InventoryItem inventoryItem) {
        this.game = game;
        if(inventoryItem.item is X_Power) {
            powerIndex.Initialization(game);
        }
    }

    /// <summary>
    /// Saves the current parent and index for ResetParent; a second call before ResetParent
    /// overwrites them with the temporary parent.
    /// </summary>
    public DragHelper Reparent(Transform newParent) {
        initialSiblingIndex = transform.GetSiblingIndex();
        initialParent = transform.parent;

        transform.SetParent(newParent);
        transform.SetAsLastSibling();

        return this;
    }

    public DragHelper ResetParent() {
        transform.SetParent(initialParent);
        transform.SetSiblingIndex(initialSiblingIndex);

        return this;
    }
}
