/*
 * Placeholder element used during drags. Setup records where it sits in the hierarchy, makes it
 * block raycasts and shows it. Reset puts it back under that parent at that sibling index with
 * zero local position, and stops it blocking raycasts. Setup must run before Reset, because Reset
 * uses the recorded parent and index.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmptyDragHelper : NewUICanvasGroup
{
    #region Variables

    private Game game;

    private Transform defaultParent;

    private int defaultSiblingIndex;

    #endregion

    #region Initializaiton

    public void Initialization(Game game)
    {
        this.game = game;
    }

    /// <summary>
    /// Zeroes only the local position and does not reparent the element.
    /// </summary>
    public EmptyDragHelper ResetPosition()
    {
        this.rect.localPosition = Vector3.zero;

        return this;
    }

    public EmptyDragHelper Setup()
    {
        defaultSiblingIndex = transform.GetSiblingIndex();
        defaultParent = transform.parent;

        SetupCanvasGroup();

        Show();

        return this;
    }

    public EmptyDragHelper Reset()
    {
        transform.SetParent(defaultParent);
        transform.SetSiblingIndex(defaultSiblingIndex);

        transform.localPosition = Vector3.zero;

        SetupCanvasGroup(false);

        return this;
    }

    public EmptyDragHelper SetupCanvasGroup(bool blocksRaycasts = true)
    {
        canvasGroup.blocksRaycasts = blocksRaycasts;

        return this;
    }

    #endregion
}
