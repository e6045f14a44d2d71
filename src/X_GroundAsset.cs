/*
 * Lets a ground piece carry other assets while it is dragged. Each frame, every non-ground asset
 * whose bounds overlap it is made kinematic, placed on its surface and remembered. StopDragging
 * then gives those assets their physics back.
 */
using System.Collections.Generic;
using UnityEngine;

public class X_GroundAsset : X_Asset
{
    private HashSet<X_Asset> registeredAssets = new HashSet<X_Asset>();
    private List<Collider> colliders = new List<Collider>();

    public override void Initialization(Game game, int id = -1)
    {
        base.Initialization(game, id);

        // Only solid colliders are kept, because FindAssetPosOnGround raycasts against this list.
        foreach (Collider collider in this.GetComponentsInChildren<Collider>())
        {
            if (!collider.isTrigger)
            {
                colliders.Add(collider);
            }
        }
    }

    /// <summary>
    /// A ground piece reports 0 for both its flat-below height and its hover-drag height.
    /// </summary>
    public override float FindFlatBelowHeight()
    {
        return 0f;
    }

    public override float FindHoverDragHeight()
    {
        return 0f;
    }

    public override void Update()
    {
        base.Update();

        if (isDragging && colliders.Count > 0)
        {
            foreach (X_Asset asset in game.assets.assets)
            {
                if (asset is X_GroundAsset)
                {
                    continue;
                }

                if (anatomy.GetBounds().Intersects(asset.anatomy.GetBounds()))
                {
                    asset._rigidbody.isKinematic = true;
                    asset.transform.position = new Vector3(asset.transform.position.x, FindAssetPosOnGround(asset), asset.transform.position.z);
                    registeredAssets.Add(asset);
                }
            }
        }
    }

    /// <summary>
    /// Casts down from 10 units above the asset against this ground's own colliders. It returns the
    /// highest hit, never lower than the asset's own hover height.
    /// </summary>
    private float FindAssetPosOnGround(X_Asset asset)
    {
        float assetPos = asset.FindHoverDragHeight();

        RaycastHit rayHit;
        Ray rayDown;
        rayDown = new Ray();
        rayDown.origin = asset.transform.position + 10f * Vector3.up;
        rayDown.direction = Vector3.down;

        foreach (Collider collider in colliders)
        {
            if (collider.Raycast(rayDown, out rayHit, 2000f))
            {
                assetPos = Mathf.Max(rayHit.point.y, assetPos);
            }
        }

        return assetPos;
    }

    public override void StopDragging()
    {
        base.StopDragging();

        foreach(X_Asset asset in registeredAssets)
        {
            // Restores physics only for assets marked moveable; the set is then cleared for the
            // next drag.
            asset._rigidbody.isKinematic = !asset.moveable;
        }
        registeredAssets.Clear();
    }
}
