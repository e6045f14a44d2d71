/*
 * Subclass of X_Asset that adds and overrides nothing at all.
 */
using UnityEngine;

public class X_Barricade : X_Asset
{
}
