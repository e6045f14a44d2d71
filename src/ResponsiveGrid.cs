/*
 * Sets a GridLayoutGroup's cell size to match the device class and orientation that Game reports,
 * and copies the cell height onto an optional LayoutElement. Initialization applies a size once
 * and turns on polling. After that, Update compares the cached orientation with Game.IsPortrait
 * each frame and applies a size again when it changes. Each application is a coroutine hosted on
 * the Game object that replaces any earlier one and writes the size only once this object is
 * active and the frame has ended.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResponsiveGrid : MonoBehaviour
{
    protected Game game;

    private Vector2 defaultGridSize;

    public Vector2 phoneGridSize;
    public Vector2 tabletPortraitGridSize;
    public Vector2 tabletLandscapeGridSize;

    public GridLayoutGroup gridLayoutGroup;

    public LayoutElement dependentLayoutElement;

    public bool isPhoneDebug;

    private bool isInitialized;

    private bool isPortrait;

    private Coroutine onOrientationChangeRoutine;


    public void Initialization(Game game)
    {
        isPhoneDebug = false;

        this.game = game;

        OnOrientationChange();

        isInitialized = true;
    }
    
    void Update()
    {
        if (isInitialized)
        {
            if (isPortrait != game.IsPortrait())
            {
                isPortrait = game.IsPortrait();
                OnOrientationChange();
            }
        }
    }

    void OnOrientationChange()
    {
        // Stops the previous run so two routines don't both write the cell size.
        if (onOrientationChangeRoutine != null)
        {
            game.StopCoroutine(onOrientationChangeRoutine);
        }
        onOrientationChangeRoutine = game.StartCoroutine(OnOrientationChangeRoutine());
    }

    IEnumerator OnOrientationChangeRoutine()
    {
        // Collapses the cells at once, so the old size isn't shown while the routine waits.
        gridLayoutGroup.cellSize = Vector2.zero;

        // The routine runs on Game, not on this object, so it keeps going while this grid is
        // inactive and applies a size only once the grid is active in the hierarchy.
        while (!gameObject.activeInHierarchy)
        {
            yield return null;
        }

        yield return new WaitForEndOfFrame();

        // Phone wins over the tablet checks. The dependent element's min and preferred height
        // follow the chosen cell height, so a phone size of (200, 300) sets both to 300.
        if (game.IsPhone() || isPhoneDebug)
        {
            gridLayoutGroup.cellSize = phoneGridSize;
    
            if (dependentLayoutElement != null)
            {
                dependentLayoutElement.minHeight = phoneGridSize.y;
                dependentLayoutElement.preferredHeight = phoneGridSize.y;
            }
        }
        else if (game.IsTablet())
        {
            if (game.IsPortrait())
            {
                gridLayoutGroup.cellSize = tabletPortraitGridSize;

                if (dependentLayoutElement != null)
                {
                    dependentLayoutElement.minHeight = tabletPortraitGridSize.y;
                    dependentLayoutElement.preferredHeight = tabletPortraitGridSize.y;
                }
            }
            else
            {
                gridLayoutGroup.cellSize = tabletLandscapeGridSize;

                if (dependentLayoutElement != null)
                {
                    dependentLayoutElement.minHeight = tabletLandscapeGridSize.y;
                    dependentLayoutElement.preferredHeight = tabletLandscapeGridSize.y;
                }
            }
        }
        else
        {
            // Neither phone nor tablet, so the dependent element is left as it is.
            gridLayoutGroup.cellSize = defaultGridSize;
        }
    }

    public virtual ResponsiveGrid OnOrientationChangeCallback()
    {
        return this;
    }
}
