/*
 * Subclass of X_Asset that adds and overrides nothing at all.
 */
using UnityEngine;

public class X_WoodConstruct_4 : X_Asset
{
}
