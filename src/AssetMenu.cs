/*
 * Declares an asset-menu panel type with no members beyond those of Panel.
 */
using UnityEngine;

public class AssetMenu : Panel
{
}
