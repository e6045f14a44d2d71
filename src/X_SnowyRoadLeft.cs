/*
 * Adds no members; every behaviour comes from the X_GroundAsset base.
 */
using UnityEngine;

public class X_SnowyRoadLeft : X_GroundAsset {
}
