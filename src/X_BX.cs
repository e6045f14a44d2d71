/*
 * Asset subclass that adds nothing to the X_Asset base.
 */
using UnityEngine;

public class X_BX : X_Asset
{
}
