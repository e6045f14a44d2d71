/*
 * Jungle style subclass that adds nothing to the X_Style base.
 */
using UnityEngine;
using UnityEngine.UI;

public class X_Style_Jungle : X_Style
{
}
