/*
 * Narrows a RectTransform's horizontal anchors to the band from 0.3 to 0.7 in landscape and
 * restores the anchors it had at Awake in portrait. The orientation is read from game once in
 * Awake and again on each orientation change reported through the base listener.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets anchors landscape only.
/// </summary>

public class ResponsiveColumn : OrientationChangeListener {
    public RectTransform rectTransform;

    Vector2 defaultAnchorMin = Vector2.zero;
    Vector2 defaultAnchorMax = Vector2.one;

    protected override void Awake()
    {
        base.Awake();

        // Captured before the first UpdateAnchors, so portrait restores the layout set in the
        // editor rather than a value written here.
        defaultAnchorMin = rectTransform.anchorMin;
        defaultAnchorMax = rectTransform.anchorMax;

        UpdateAnchors(game.IsPhone(), game.IsPortrait());
    }

    protected override void OnOrientationChange()
    {
        base.OnOrientationChange();

        UpdateAnchors(game.IsPhone(), game.IsPortrait());
    }

	/// <summary>
    /// Updates X Anchors when game is in landscape mode
    /// </summary>
    /// <param name="isPhone"></param>
    /// <param name="isPortrait"></param>
	public void UpdateAnchors (bool isPhone = true, bool isPortrait = true) {
        // Only the x components change and y keeps its current values; for example anchors (0,0)
        // to (1,1) become (0.3,0) to (0.7,1).
        if (isPortrait == false)
        {
            rectTransform.anchorMin = new Vector2(0.3f, rectTransform.anchorMin.y);
            rectTransform.anchorMax = new Vector2(0.7f, rectTransform.anchorMax.y);
        }
        else
        {
            rectTransform.anchorMin = defaultAnchorMin;
            rectTransform.anchorMax = defaultAnchorMax;
        }
    }
}
