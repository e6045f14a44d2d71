/*
 * Holds a scene style's settings and applies them once when the item initializes: Stylize hands
 * lighting, fog, sky, ground, sound and camera range to game.scene.Stylize, spawns optional
 * weather and decoration prefabs as children, and sets the editor's collection button visibility.
 * An isStylized flag stops a second application. Only when the scene controller reports loading
 * from a pack is the startingAssets list passed to game.assets.CreateStartingAssets, always after
 * styling. StartingAssetsListItem is the serializable record for one such asset.
 */
using UnityEngine;
using System.Collections.Generic;

public class X_Style : X_Item {

    public Color mainColor;
    public Color lightColor;
    public float lightIntensity;
    public Vector3 lightDirection;
    public Color[] ambientColors;
    public Color fogColor;
	public Color firstPersonBackgroundColor;


    public List<StartingAssetsListItem> startingAssets = new List<StartingAssetsListItem>();


    /// <summary>
    /// Set at the end of Stylize; once true, later Stylize calls return at once.
    /// </summary>
    private bool isStylized;


    public bool fogOn = true;

    public Texture groundTexture;

	public Texture[] grassBatchesTextures;

	public Material specialGroundMaterial;

    public Material skyboxMaterial;

    public bool invisibleGround;

    public bool abyss;

    public GameObject weatherEffectPrefab;

    public GameObject decorationPrefab;

	public AudioClip backgroundSound;
	public AudioClip victorySound;
	public AudioClip failureSound;
	public AudioClip smallPoinzSound;
	public AudioClip bigPoinzSound;

	public bool hideCollection;

    /// <summary>
    /// Fixed at 70 and not exposed; forwarded to the scene as the camera's far clip distance.
    /// </summary>
    private int cameraFarClipPlane = 70;

    protected override void InitializationChild()
    {
        Stylize();

        // Styling runs first, so starting assets are created in an already styled scene.
        if (game.sceneController.isLoadingFromPack)
        {
            game.assets.CreateStartingAssets(startingAssets);
        }
    }

    protected override void UpdateChild()
    {
        
    }

    /// <summary>
    /// Virtual so subclasses can extend styling; the guard makes repeat calls no-ops.
    /// </summary>
    protected virtual void Stylize()
    {
        if (isStylized)
        {
            return;
        }

        game.scene.Stylize(abyss, fogOn, skyboxMaterial, specialGroundMaterial, grassBatchesTextures, mainColor, groundTexture, fogColor, lightColor, lightIntensity, lightDirection, ambientColors, backgroundSound, cameraFarClipPlane, invisibleGround);

        SetupWeather();

        SetupDecoration();

        SetupCollection();

        isStylized = true;
    }

    private void SetupWeather()
    {
        if (weatherEffectPrefab == null)
        {
            return;
        }

        // Spawned at the style object's position with no rotation, then parented so it follows the
        // style's transform and is destroyed along with it.
        GameObject weatherEffect = Instantiate(weatherEffectPrefab, transform.position, Quaternion.identity);

        weatherEffect.transform.parent = transform;
    }

    private void SetupDecoration()
    {
        if (decorationPrefab == null)
        {
            return;
        }

        GameObject decoration = Instantiate(decorationPrefab, transform.position, Quaternion.identity);

        decoration.transform.parent = transform;
    }

    private void SetupCollection()
    {
        // Passes the flag straight through: true hides the button, false shows it.
        game.gui.GetGuiEditor().editorButtons.HideCollectionButton(hideCollection);
    }

    /// <summary>
    /// Empty override with no base call, so isStylized and any spawned children are left as they
    /// are.
    /// </summary>
    public override void Recycle()
    {
    }
}

/// <summary>
/// Serializable so lists of it can be edited in the inspector and stored with the style.
/// </summary>
[System.Serializable]
public class StartingAssetsListItem
{
    public string slug;
    public Vector3 position;
    public Quaternion rotation;
    public Vector3 scale;

    public StartingAssetsListItem(string slug, Vector3 position, Quaternion rotation, Vector3 scale)
    {
        this.slug = slug;
        this.position = position;
        this.rotation = rotation;
        this.scale = scale;
    }
}
