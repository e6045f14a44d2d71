/*
 * Empty X_GroundAsset subclass that adds no members of its own.
 */
using UnityEngine;

public class X_GrasTile : X_GroundAsset {

}
