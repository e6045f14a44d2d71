/*
 * Applies one of four min and preferred size pairs to a LayoutElement, chosen by whether the game
 * reports phone or tablet and landscape or portrait. On first enable a coroutine waits for
 * Game.game and the LayoutElement, applies the current pair and registers a callback so each
 * orientation change applies it again. OnDestroy unregisters that callback. After setup completes,
 * later enables do nothing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ResponsiveLayoutElement : MonoBehaviour {
    LayoutElement layoutElement;

    /// <summary>
    /// Each Vector2 holds width in x and height in y.
    /// </summary>
    public Vector2 minDimensionsPhoneLandscape,
        preferredDimensionsPhoneLandscape;
    public Vector2 minDimensionsPhonePortrait,
        preferredDimensionsPhonePortrait;
    public Vector2 minDimensionsTabletLandscape,
        preferredDimensionsTabletLandscape;
    public Vector2 minDimensionsTabletPortrait,
        preferredDimensionsTabletPortrait;

    bool initializationComplete;
    /// <summary>
    /// Kept as a field because removal needs the same delegate instance that was added.
    /// </summary>
    Game.OnOrientationChangeCallback onOrientationChange;

    void Awake()
    {
        layoutElement = GetComponent<LayoutElement>();
    }

    void OnEnable()
    {
        // Prevents a second routine and a second registered callback when the component is enabled
        // again; if the routine is stopped before setup finishes, the flag stays false and the
        // next enable starts it over.
        if(initializationComplete)
        {
            return;
        }

        StartCoroutine(StartRoutine());
    }

    IEnumerator StartRoutine()
    {
        // == null picks up Unity objects that are missing or destroyed, and waits until Game
        // and the LayoutElement exist.
        while(Game.game == null || layoutElement == null)
        {
            yield return null;
        }

        UpdateLayoutElement();
        // Removed again in OnDestroy, so it does not outlive this component.
        onOrientationChange = orientation => UpdateLayoutElement();
        Game.game.onOrientationChangeCallbacks.Add(onOrientationChange);

        initializationComplete = true;
    }

    void OnDestroy()
    {
        // Skipped when Game.game is already null or destroyed.
        if(Game.game != null)
        {
            Game.game.onOrientationChangeCallbacks.Remove(onOrientationChange);
        }
    }

    void UpdateLayoutElement()
    {
        // Branches are checked in order; if the game reports neither phone nor tablet, or neither
        // orientation, none matches and the current sizes stay.
        if (Game.game.IsPhone() && Game.game.IsLandscape())
        {
            layoutElement.minWidth = minDimensionsPhoneLandscape.x;
            layoutElement.minHeight = minDimensionsPhoneLandscape.y;
            layoutElement.preferredWidth = preferredDimensionsPhoneLandscape.x;
            layoutElement.preferredHeight = preferredDimensionsPhoneLandscape.y;
        }
        else if (Game.game.IsPhone() && Game.game.IsPortrait())
        {
            layoutElement.minWidth = minDimensionsPhonePortrait.x;
            layoutElement.minHeight = minDimensionsPhonePortrait.y;
            layoutElement.preferredWidth = preferredDimensionsPhonePortrait.x;
            layoutElement.preferredHeight = preferredDimensionsPhonePortrait.y;
        }
        else if (Game.game.IsTablet() && Game.game.IsLandscape())
        {
            layoutElement.minWidth = minDimensionsTabletLandscape.x;
            layoutElement.minHeight = minDimensionsTabletLandscape.y;
            layoutElement.preferredWidth = preferredDimensionsTabletLandscape.x;
            layoutElement.preferredHeight = preferredDimensionsTabletLandscape.y;
        }
        else if (Game.game.IsTablet() && Game.game.IsPortrait())
        {
            layoutElement.minWidth = minDimensionsTabletPortrait.x;
            layoutElement.minHeight = minDimensionsTabletPortrait.y;
            layoutElement.preferredWidth = preferredDimensionsTabletPortrait.x;
            layoutElement.preferredHeight = preferredDimensionsTabletPortrait.y;
        }
    }
}
