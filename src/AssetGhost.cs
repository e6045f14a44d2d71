/*
 * Turns a copy of an inventory item into a translucent placement marker for a blueprint step, and
 * reports assets that enter or leave it. X_Blueprint.CreateGhost clones the item, adds this
 * component and calls Initialization. ConvertToGhost then strips behaviour, physics, lights and
 * extra children, makes colliders triggers, swaps every material for the Ghost resource and hides
 * the result. Each frame Pulsate fades the tint and wobbles the rotation. Trigger events pass
 * (this, slug, asset) to the hook lists, and SnapRightAssetPlaced moves the recorded asset onto
 * the ghost.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AssetGhost : MonoBehaviour
{
    Game game;
    X_Blueprint blueprint;
    /// <summary>
    /// Filled by ConvertToGhost. Entries may later be destroyed, so every loop over it checks each
    /// renderer before use.
    /// </summary>
    Renderer[] renderers;
    public Renderer[] additionalRenderers;
    [HideInInspector]
    public Step step;
    public string slug { get; set; }
    public InventoryItem associatedInventoryItem { get; set; }
    public X_Asset rightAssetPlaced { get; set; }
    public Vector3 instantiatePosition;
    [HideInInspector]
    public List<ActionHook> onTriggerEnterHooks = new List<ActionHook>();
    [HideInInspector]
    public List<ActionHook> onTriggerExitHooks = new List<ActionHook>();
    GameObject assetghostHighlight;
    Renderer[] assetghostHighlightRenderers;
    /// <summary>
    /// Rotation captured at conversion. Pulsate restores it whenever the ghost is not shaking.
    /// </summary>
    Quaternion startRotation;
    float counter = 1f;
    public BlueprintGesture gesture { get; set; }

    public AssetGhost Initialization(Game game, Step step, X_Blueprint blueprint)
    {
        this.game = game;
        this.step = step;
        this.blueprint = blueprint;
        ConvertToGhost();
        return this;
    }

    public void DisplayHide(bool onOff)
    {
        foreach (Renderer renderer in renderers)
        {
            if (renderer)
                renderer.enabled = onOff;
        }
    }

    public void ConvertToGhost()
    {
        // Remove asset animation
        foreach (Transform child in gameObject.GetComponentsInChildren<Transform>()) {
            // Only direct children are handled. Those with X_Asset_Animation keep their object but
            // lose the animation and any EquipmentHolder object below them. Every other direct
            // child is destroyed.
            if (child.parent == transform) {
                if (child.GetComponent<X_Asset_Animation>()) {
                    Destroy(child.GetComponent<X_Asset_Animation>());
                    if (child.GetComponentInChildren<EquipmentHolder>()) {
                        Destroy(child.GetComponentInChildren<EquipmentHolder>().gameObject);
                    }
                } else {
                    Destroy(child.gameObject);
                }
            }
        }

        if (GetComponent<CharacterController>())
            Destroy(GetComponent<CharacterController>());

        if (GetComponent<RCC_CarControllerV3>())
            Destroy(GetComponent<RCC_CarControllerV3>());

        Destroy(GetComponent<Rigidbody>());
        Destroy(GetComponent<X_Asset>());

        foreach (Collider collider in GetComponentsInChildren<Collider>())
        {
            if (!(collider is CharacterController))
            {
                // Non-convex mesh colliders are left solid, because Unity does not support them as
                // triggers.
                if (!(collider as MeshCollider) || (collider as MeshCollider).convex)
                    collider.isTrigger = true;
            }
        }

        foreach (Light light in GetComponentsInChildren<Light>())
        {
            Destroy(light.gameObject);
        }

        renderers = GetComponentsInChildren<Renderer>();
        Material ghostMaterial = (Material)Resources.Load("Ghost");
        foreach (Renderer renderer in renderers)
        {
            Material[] newMaterials = new Material[renderer.materials.Length];
            for (int i = 0; i < renderer.materials.Length; i++)
            {
                newMaterials[i] = ghostMaterial;
            }
            renderer.materials = newMaterials;
            renderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        foreach (Transform trans in GetComponentsInChildren<Transform>())
        {
            trans.gameObject.layer = LayerMask.NameToLayer("AssetGhost");
        }

        startRotation = transform.rotation;
		// Ghosts start hidden and stay hidden until DisplayHide(true) is called.
		DisplayHide(false);
    }

    IEnumerator DisplayGhostDelay()
    {
        yield return new WaitForSeconds(.5f);
        DisplayHide(true);
    }

	void Update()
	{
		Pulsate();
	}

    public void SnapRightAssetPlaced()
    {
        print("correct asset placed in ghost");
        if (rightAssetPlaced == null) { return; }

        game.assets.GetComponent<AudioSource>().Play();

        rightAssetPlaced.transform.position = transform.position;
        rightAssetPlaced.transform.rotation = transform.rotation;
        rightAssetPlaced.createdScale = transform.localScale;
        rightAssetPlaced.targetScale = transform.localScale;
    }

    void OnTriggerEnter(Collider other)
    {
        // Once the blueprint is done, enter and exit events are ignored. Colliders without an
        // X_Asset are ignored too.
        if (blueprint.IsBlueprintDone()) { return; }

        X_Asset asset = other.GetComponent<X_Asset>();
        if (asset == null) { return; }

        Core.TriggerHooks(onTriggerEnterHooks, new object[] { this, slug, asset });
    }

    void OnTriggerExit(Collider other)
    {
        if (blueprint.IsBlueprintDone()) { return; }

        X_Asset asset = other.GetComponent<X_Asset>();
        if (asset == null) { return; }

        Core.TriggerHooks(onTriggerExitHooks, new object[] { this, slug, asset });
    }

    void Pulsate()
    {
        Color color = blueprint.ghostColor;
        // PingPong rises from 0 to 1 and back every two seconds, so alpha swings between 0 and
        // 0.5. At t=1.5 it is 0.5*0.5=0.25.
        color.a = Mathf.PingPong(Time.time, 1) * .5f;

        foreach (Renderer renderer in renderers)
        {
            if (renderer)
            {
                for (int i = 0; i < renderer.materials.Length; i++)
                {
                    renderer.materials[i].SetColor("_TintColor", color);
                }
            }
        }

		// Shakes during each second whose whole part is a multiple of 5, such as t=5.0 to 5.99,
		// and snaps back to startRotation otherwise.
		if((int)Time.time % 5 == 0) 
		{
			Shake();
		}
		else
			transform.rotation = startRotation;
    }

    public void Shake()
    {
        // Rotate is relative, so each frame adds up to one degree around z, following a sine at 40
        // rad/s. Pulsate resets the rotation once the shake second ends.
        transform.Rotate(0, 0, Mathf.Sin(Time.time*40));
    }
}
