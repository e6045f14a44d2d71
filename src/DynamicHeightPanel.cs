/*
 * Keeps the parent RectTransform exactly as tall as this rect's preferred layout height,
 * recomputing it every frame in Update. The parent's width is left untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class DynamicHeightPanel : NewUIRect
{
    #region Variables

    public RectTransform parent;

    #endregion

    #region Callbacks

    void Update ()
    {
        UpdateParentHeight();
    }

    #endregion

    #region General

    public DynamicHeightPanel UpdateParentHeight()
    {
        Vector2 sizeDelta = parent.sizeDelta;

        sizeDelta.y = LayoutUtility.GetPreferredHeight(rect);

        parent.sizeDelta = sizeDelta;

        return this;
    }

    #endregion
}
