/*
 * Adds no members; every behaviour, hooks included, comes from X_Asset.
 */
using UnityEngine;

public class X_Rocket : X_Asset {
}
