/*
 * Adds no members; all pickup behaviour comes from X_PickupAsset.
 */
using UnityEngine;

public class X_Alien_Pickup : X_PickupAsset {
}
