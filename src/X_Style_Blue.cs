/*
 * Subclass of X_Style that adds and overrides nothing at all.
 */
using UnityEngine;
using UnityEngine.UI;

public class X_Style_Blue : X_Style{
}
